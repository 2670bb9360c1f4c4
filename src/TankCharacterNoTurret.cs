/*
 * Runs a fixed-gun tank through idle, moving and shooting modes held in _action; the side's attack
 * event starts it moving, and OnUpdate steps the current mode each frame. Movement re-plans on a
 * timer toward currentTarget and sidesteps when a same-side unit crowds FrontPoint. A shot needs
 * three things: an opponent within 25 units of FiringArea, a clear line from UpdateCanSeeOpponent
 * and an elapsed cooldown. The shot drops an exploding shell carrying DamageMultiplier on the
 * target. The tank dies whenever lives falls to zero or below.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;


public class TankCharacterNoTurret : BaseCharacter
{
    public float minAttackDistance;
    /// <summary>
    /// Current mode; OnStart sets ActionIdle, and OnUpdate calls it with no null check.
    /// </summary>
    System.Action _action;
    Vector3 _startPosition;
    float _aiTimer;
    public Transform _raycastPoint;
    /// <summary>
    /// Advances only while moving, so after a 5–6 s volley the tank must move for more than 1 s
    /// before firing again.
    /// </summary>
    float _attackCooldownTimer;


    public bool stopsWhenShoots;
    public Transform FiringPos;
    public ParticleSystem FiringParticles;
    public Rigidbody rigidbody;
    public Transform FrontPoint;

    public Transform Turret;



    public GameObject DestoyedPrefab;




    /// <summary>
    /// Starting height, reapplied every frame and after each re-plan.
    /// </summary>
    private float _startY;
    public ParticleSystem DamageParticles;
    ParticleSystem.EmissionModule _damageParticlesEmission;




    [SerializeField]
    scrollinguvs.ScrollingUVs _scrollingUVs;

    [SerializeField]
    Transform FiringArea;

    [SerializeField]
    GameObject _tankTreadA;
    [SerializeField]
    GameObject _tankTreadB;

    float distance;
    bool _canSeeOpponent;

    #region Properties

    public float AttackRadius = 30;
    /// <summary>
    /// Re-plan interval; after the first block it becomes a random 0.5–3 s and keeps that value.
    /// </summary>
    float _aiRefresh = 0.444f;


    [SerializeField]
    public int AmmoMaxCount = 1;
    [SerializeField]
    public int AmmoCurrent = 1;


    float _attackCooldownMax = 1;
    float _startSpeed = 1;

	public float HealthForDamageParticles =40f;

	public float DamageMultiplier  = 1.0f;
    float _shootCooldownTimerMax = 2.0f;
    #endregion

    public override void OnEnableBaseCharacter()
    {
    }

    public override void OnDisableBaseCharacter()
    {
        if (IsEnemy())
        {
            GameModel.OnOpponentAttackStart -= RecieveCommandAttack;
            GameModel.OnOpponentDefenseStart -= RecieveCommandDefense;
            GameModel.OnOpponentIdleStart -= RecieveCommandIdle;
        }
        else
        {
            GameModel.OnPlayerAttackStart -= RecieveCommandAttack;
            GameModel.OnPlayerDefenseStart -= RecieveCommandDefense;
            GameModel.OnPlayerIdleStart -= RecieveCommandIdle;
            GameModel.OnPlayerWin -= OnPlayerWin;
        }
    }

    public override void OnUpdate()
    {
        _action();

        if (currentTarget != null)
        {
        }

        // No GameModel.CharactersCanDie check here; zero or any value below kills.
        if (lives <= 0)
        {
            Death();
        }

        transform.position = new Vector3(transform.position.x, _startY, transform.position.z);
    }

    public override void OnStart()
    {
        IsTank = true;

        SetTreadTrails(false);


        if (!IsEnemy())
            GameModel.PlayerTanks.Add(gameObject);
        gameObject.AddComponent<RemoveNearbyFormationButtons>();
        Debug.Log(" TANK ONSTART ");

        if (_scrollingUVs != null)
        _scrollingUVs.enabled = false;

        _startSpeed = agent.speed;

        _startY = transform.position.y;

        DamageParticles.gameObject.SetActive(false);
        // Subscribes to the opponent's or the player's command events by side; only
        // RecieveCommandAttack has a body.
        if (IsEnemy())
        {
            GameModel.OnOpponentAttackStart += RecieveCommandAttack;
            GameModel.OnOpponentDefenseStart += RecieveCommandDefense;
            GameModel.OnOpponentIdleStart += RecieveCommandIdle;
        }
        else
        {
            GameModel.OnPlayerAttackStart += RecieveCommandAttack;
            GameModel.OnPlayerDefenseStart += RecieveCommandDefense;
            GameModel.OnPlayerIdleStart += RecieveCommandIdle;
            GameModel.OnPlayerWin += OnPlayerWin;
        }
        if (IsEnemy() == false && IsAlly())
        {

        }

        StartActionIdle();
    }

    void SetTreadTrails(bool isActive)
    {
        if (_tankTreadA != null && _tankTreadB != null)
        {
            _tankTreadA.SetActive(isActive);
            _tankTreadB.SetActive(isActive);
        }
    }

    void RecieveCommandAttack()
    {
        StartActionMovingToOpponent();
        SetTreadTrails(true);
    }

    void RecieveCommandDefense()
    {
    }

    void RecieveCommandIdle()
    {
    }

    void OnPlayerWin()
    {
    }

    void SetStartPos()
    {
        _startPosition = transform.position;
    }

    void CheckStartPos()
    {
        // Vector3 equality is approximate in Unity, so a tank that has effectively not moved since
        // SetStartPos dies.
        if (_startPosition == transform.position)
        {
            Death();
        }
    }
    public void Death()
    {
        Vector3 effectPos = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);

        // Leaves PlayerTanks before destruction, so the counts in OnTriggerEnter stay current;
        // then the matching side's death counter is updated.
        GameModel.PlayerTanks.Remove(gameObject);
        GameSounds.Instance.PlaySplatSounds(transform.position);

        if (IsAlly())
        {
            GameModel.RegisterAllyTroopDeath(transform);
        }
        else if (IsEnemy())
        {
            Manager.enemiesKilled++;
            GameModel.RegisterEnemyTroopDeath(transform);
        }
        else
        {
            GameModel.RegisterPlayerTroopDeath(transform);
        }

        GameObject destoyedTank = Instantiate(DestoyedPrefab, transform.position, transform.rotation);

        GameObject explosion = GameFactory.CreateGameObject("Game/Explosion4", transform.position, Quaternion.identity);
        Destroy(gameObject);
    }


    public void StartActionMovingToOpponent()
    {
        if (agent != null)
        {
            // Agent commands need the NavMesh, so a stranded tank is killed rather than switched
            // to moving.
            if (!agent.isOnNavMesh)
            {
                Death();
                return;
            }

            agent.isStopped = false;
            if (_scrollingUVs != null)
                _scrollingUVs.enabled = true;
        }

        _action = ActionMovingToOpponent;
    }
    public void ActionMovingToOpponent()
    {
        _aiTimer += Time.deltaTime;
        _attackCooldownTimer += Time.deltaTime;

        if (_aiTimer > _aiRefresh)
        {
            if (!agent.isOnNavMesh)
            {
                Death();
                return;
            }
            findCurrentOpponent();
            UpdateCanSeeOpponent();
            // Blocked when a same-side unit other than this one is within 11 units of FrontPoint;
            // the tank stops but still picks a destination below.
            bool alliesInFront = AreAlliesInFront();
            if (alliesInFront)
            {
                agent.speed = 0;
                if (_scrollingUVs != null)
                    _scrollingUVs.enabled = false;
            }
            else
            {
                agent.speed = _startSpeed;
                if (_scrollingUVs != null)
                    _scrollingUVs.enabled = true;
            }

            _aiTimer = 0;

            if (currentTarget != null)
                distance = Vector3.Distance(transform.position, currentTarget.transform.position);
            else
                distance = 150;

            // All three must hold: an opponent within 25 units of FiringArea (not necessarily
            // currentTarget), more than 1 s of cooldown and a clear line to currentTarget; the
            // computed distance plays no part.
            if (currentTarget != null && (EnemiesInFiringArea() && _attackCooldownTimer > _attackCooldownMax && _canSeeOpponent))
            {
                StartActionShooting();
                _attackCooldownTimer = 0;
            }
            else if (currentTarget != null)
            {
                // Heads for the target; when blocked, it heads instead for a point 10 units along
                // plus or minus world Z, chosen by coin flip.
                Vector3 panic = currentTarget.position;
                if (alliesInFront)
                {
                    panic = transform.position;

                    if (UnityEngine.Random.value > 0.5f)
                    {
                        panic.z += 10;
                    }
                    else
                    {
                        panic.z -= 10;
                    }
                    _aiRefresh = UnityEngine.Random.Range(0.5f, 3f);

                }
                // With the default 0.444 refresh, the next re-plan follows on the next frame; with
                // a random 2 s refresh it comes in about 1.56 s.
                _aiTimer = 0.444f;
                agent.SetDestination(panic);
                transform.position = new Vector3(transform.position.x, _startY, transform.position.z);
            }
        }
    }




    public void StartActionIdle()
    {
        _action = ActionIdle;
    }

    public void ActionIdle()
    {
    }


    public void StartActionShooting()
    {
        _action = ActionShooting;

        FiringParticles.gameObject.SetActive(true);
        FiringParticles.Play();
        AmmoCurrent--;
        _attackCooldownTimer = 0;
        // Volley length is 1 + [0,1] + 4, so 5 to 6 seconds; a random 0.7 gives 5.7 s.
        _shootCooldownTimerMax = 1f + UnityEngine.Random.value + 4f;


        // The shell appears at currentTarget and explodes at once, carrying this tank's side and
        // DamageMultiplier.
        GameObject grenade = GameFactory.CreateGameObject("Game/GrenadeExplosive2", currentTarget.position, Quaternion.identity);
        var grenadeComponent = grenade.GetComponent<Grenade>();

        grenadeComponent.damageMultiplier = DamageMultiplier;
        grenadeComponent.IsEnemy = IsEnemy();
        grenadeComponent.ExplodeL();

        if (stopsWhenShoots)
        {
            // StartActionMovingToOpponent releases this halt when the volley ends.
            agent.isStopped = true;
            if (_scrollingUVs != null)
                _scrollingUVs.enabled = false;
        }
    }

    public void ActionShooting()
    {
        _aiTimer += Time.deltaTime;
        // Counted from the zero set just before the shot; staying above _aiRefresh makes the first
        // moving step re-plan immediately.
        if (_aiTimer > _shootCooldownTimerMax)
        {
            FiringParticles.gameObject.SetActive(false);
            StartActionMovingToOpponent();
        }
    }

    private void UpdateCanSeeOpponent()
    {
        if (currentTarget == null)
        { _canSeeOpponent = false; return; }
        Vector3 target = currentTarget.position;
        // Targets within 7 units count as visible without casting.
        if (Vector3.Distance(transform.position, currentTarget.position) < 7)
        { _canSeeOpponent = true; return; }

        // Casts to 5 units above the target; any collider in the way hides it and blocks firing.
        target.y += 5;
        if (Physics.Linecast(_raycastPoint.position, target))
        {
            _canSeeOpponent = false; return;
        }

        _canSeeOpponent = true;
    }

    public bool AreAlliesInFront()// vs EnemiesInFront
    {
        List<GameObject> list;
        if (IsEnemy() == false) { list = GameModel.AllyAllUnits; }
        else { list = GameModel.EnemyAllUnits; }

        foreach (var item in list)
        {
            if (item != null && item != gameObject)
                if (Vector3.Distance(FrontPoint.position, item.transform.position) < 11 && item != null)
                {
                    Debug.Log("ALly in front = " + item.name + " isEnemy = " + IsEnemy());
                    return true;
                }
        }
        return false;
    }
    public bool EnemiesInFront()
    {
        List<GameObject> list;
        if (IsEnemy() == false) { list = GameModel.EnemyAllUnits; }
        else { list = GameModel.AllyAllUnits; }

        foreach (var item in list)
        {
            if (item != null)
                if (Vector3.Distance(FrontPoint.position, item.transform.position) < 25 && item != null)
                    return true;
        }
        return false;
    }
    public bool EnemiesInFiringArea()
    {
        List<GameObject> list;
        // Scans the opposite side: allies for an enemy tank, enemies otherwise.
        if (IsEnemy()) {
            list = GameModel.AllyAllUnits;
        }
        else {
            list = GameModel.EnemyAllUnits;
        }
        foreach (var item in list)
        {
            if (item != null)
                if (Vector3.Distance(FiringArea.position, item.transform.position) < 25 && item != null)
                    return true;
        }
        return false;
    }




    void OnTriggerEnter(Collider other)
    {
        BaseCharacter character = other.GetComponent<BaseCharacter>();
        if (character != null)
        {
            if (character.IsEnemy() != IsEnemy())
            {
                // Factors stack: 2 player tanks give 0; 4 tanks with 3 troops give 0.5, so a unit
                // with 60 lives and a random 0.5 removes 15.
                float multiplier = 1;
                if (IsEnemy())
                {
                }
                else
                {
                    if (GameModel.PlayerTanks.Count < 3)
                    { multiplier *= 0; }
                    if (GameModel.PlayerTroops.Count < 5)
                    { multiplier *= 0.5f; }
                    if (GameModel.PlayerTroops.Count > 7)
                    { multiplier *= 1.5f; }
                }
                lives -= character.lives * multiplier * UnityEngine.Random.value;
                character.lives -= 100f;
            }
        }
    }

    public override void OnRecieveDamage()
    {
        // Smoke appears below HealthForDamageParticles (40 by default) and is toggled only on a
        // change.
        bool isActive = lives < HealthForDamageParticles;
        if (isActive != DamageParticles.gameObject.activeSelf)
        {
            DamageParticles.gameObject.SetActive(isActive);
        }
    }

    public override void SetNewOpponent(Transform opponentTransform)
    {
    }


}
