/*
 * Runs a tank through three modes held in the _action delegate. It starts idle after OnStart,
 * moves toward opponents once its side's attack event fires, and shoots for a few seconds before
 * moving again. OnUpdate calls the current mode every frame, then checks for death and pins the
 * height to the starting Y. Movement re-plans on a timer and sidesteps instead of advancing when a
 * same-side unit sits near FrontPoint. Each shot moves the muzzle effect to the next entry of
 * _firingPosArray, drops an exploding shell on the far target and fires one randomly chosen extra
 * turret.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;
using System.Linq;


public class TankCharacterMultipleFirePos : BaseCharacter
{
    /// <summary>
    /// Current per-frame mode; OnStart assigns ActionIdle, and OnUpdate invokes it with no null
    /// check.
    /// </summary>
    System.Action _action;
    Vector3 _startPosition;
    /// <summary>
    /// Shared by ActionMovingToOpponent as the re-plan clock and by ActionShooting as the volley
    /// clock; the move step zeroes it just before a shot starts.
    /// </summary>
    float _aiTimer;
    public Transform _raycastPoint;
    /// <summary>
    /// Advances only in the moving mode, since ActionShooting never adds to it, so after a volley
    /// the tank must move for more than _attackCooldownMax (1 s) before firing again.
    /// </summary>
    float _attackCooldownTimer;


    public bool stopsWhenShoots;
    public Transform [] _firingPosArray;
    /// <summary>
    /// Next muzzle index into _firingPosArray; wraps after the last entry, e.g. with three
    /// positions it runs 0, 1, 2, 0.
    /// </summary>
    int _firingPosIndex;


    public ParticleSystem FiringParticles;
    public Rigidbody rigidbody;
    public Transform FrontPoint;

    public Transform Turret;



    public GameObject DestoyedPrefab;




    private float _startY;
    public ParticleSystem DamageParticles;
    ParticleSystem.EmissionModule _damageParticlesEmission;

    public AISmoothLookAT TurretAI;







    [SerializeField]
    scrollinguvs.ScrollingUVs _scrollingUVsA;
    [SerializeField]
    scrollinguvs.ScrollingUVs _scrollingUVsB;

    [SerializeField]
    GameObject _tankTreadA;
    [SerializeField]
    GameObject _tankTreadB;

    [SerializeField]
    AdditionalTurret [] _additionalTurrets;
    int _additionalTurretIndex;
    float distance;
    bool _canSeeOpponent;

    #region Properties

    public float AttackRadius = 30;
    /// <summary>
    /// Re-plan interval; starts at 0.444 and, once the tank has been blocked, keeps the last random
    /// value between AIRefreshMin and AIRefreshMax.
    /// </summary>
    float _aiRefresh = 0.444f;


    [SerializeField]
    public int AmmoMaxCount = 1;
    [SerializeField]
    public int AmmoCurrent = 1;


    float _attackCooldownMax = 1;
    float _startSpeed = 1;

	public float HealthForDamageParticles =40f;

    public float AIRefreshMin = 0.5f;
    public float AIRefreshMax = 3f;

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


        // Death needs lives at zero or below, and only while GameModel.CharactersCanDie allows
        // it.
        if (lives <= 0 && GameModel.CharactersCanDie)
        {
            Death();
        }

        // Restores the Y captured in OnStart, cancelling any vertical movement every frame.
        transform.position = new Vector3(transform.position.x, _startY, transform.position.z);
    }

    public override void OnStart()
    {
        IsTank = true;

        // Treads stay hidden until RecieveCommandAttack turns them on.
        SetTreadTrails(false);


        if (!IsEnemy())
            GameModel.PlayerTanks.Add(gameObject);
        gameObject.AddComponent<RemoveNearbyFormationButtons>();
        Debug.Log(" TANK ONSTART ");

        if (_scrollingUVsA != null)
            _scrollingUVsA.enabled = false;
        if (_scrollingUVsB != null)
            _scrollingUVsB.enabled = false;

        // Cruise speed saved so movement can restore it after dropping to zero when blocked.
        _startSpeed = agent.speed;

        _startY = transform.position.y;

        DamageParticles.gameObject.SetActive(false);
        // Subscribes to the opponent's or the player's command events depending on side; of these
        // handlers only RecieveCommandAttack has a body.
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

    void LateRemoveTank()
    {
        // Removes the tank silently only while more than three enemy tanks are counted,
        // decrementing first: 5 becomes 4 and the tank goes, while 3 leaves everything untouched.
        if (GameModel.EnemyTanks > 3)
        {
            GameModel.EnemyTanks--;
            DeathQuiet();
        }
        return;
    }

    void RecieveCommandAttack()
    {
        StartActionMovingToOpponent();
        SetTreadTrails(true);
    }

    void SetTreadTrails(bool isActive)
    {
        if (_tankTreadA != null && _tankTreadB != null)
        {
            _tankTreadA.SetActive(isActive);
            _tankTreadB.SetActive(isActive);
        }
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
        // Unity's Vector3 equality tolerates tiny differences, so this kills a tank that has
        // effectively not moved since SetStartPos.
        if (_startPosition == transform.position)
        {
            Death();
        }
    }
  


    /// <summary>
    /// Same bookkeeping as Death, but with no sound, wreck or explosion.
    /// </summary>
    public void DeathQuiet()
    {
        Vector3 effectPos = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);

        // Taking the tank out of GameModel.PlayerTanks before destroying it keeps that list, which
        // OnTriggerEnter counts, current; the side checks pick which death counter GameModel
        // updates.
        GameModel.PlayerTanks.Remove(gameObject);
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

        Destroy(gameObject);
    }
    public void Death()
    {
        Vector3 effectPos = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);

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

        // Leaves a wreck in the tank's pose and an explosion at the same spot, then destroys the
        // tank.
        GameObject destoyedTank = Instantiate(DestoyedPrefab, transform.position, transform.rotation);

        GameObject explosion = GameFactory.CreateGameObject("Game/Explosion4", transform.position, Quaternion.identity);
        Destroy(gameObject);
    }


    public void StartActionMovingToOpponent()
    {
        if (agent != null)
        {
            // Agent commands need the NavMesh, so a tank off it is killed instead of entering the
            // moving mode.
            if (!agent.isOnNavMesh)
            {
                Death();
                return;
            }

            // Clears the halt StartActionShooting sets when stopsWhenShoots is on, and restarts
            // tread scrolling.
            agent.isStopped = false;
			if(_scrollingUVsA != null)
				_scrollingUVsA.enabled = true;
			if(_scrollingUVsB != null)
				_scrollingUVsB.enabled = true;
        }

        _action = ActionMovingToOpponent;
    }
	 public void ActionMovingToOpponent()
	{
        _aiTimer += Time.deltaTime;
        _attackCooldownTimer += Time.deltaTime;

        if (_aiTimer > _aiRefresh)
        {
            UpdateCanSeeOpponent();
            if (!agent.isOnNavMesh)
            {
                Death();
                return;
            }
            findCurrentOpponentTank();
            // Blocked when any same-side unit other than this one is within 11 units of
            // FrontPoint; speed drops to zero, but a destination is still set below.
            bool alliesInFront = AreAlliesInFront();
            if (alliesInFront)
            {
                agent.speed = 0f;
				if(_scrollingUVsA != null)
					_scrollingUVsA.enabled = false;
				if(_scrollingUVsB != null)
					_scrollingUVsB.enabled = false;
            }
            else
            {
                agent.speed = _startSpeed;
				if(_scrollingUVsA != null)
					_scrollingUVsA.enabled = true;
				if(_scrollingUVsB != null)
					_scrollingUVsB.enabled = true;
            }

            _aiTimer = 0;

            if (currentTargetTankFar != null)
                distance = Vector3.Distance(transform.position, currentTargetTankFar.transform.position);
            else
                distance = 150;

            // Fires only when the far target is inside AttackRadius and more than
            // _attackCooldownMax seconds of moving have passed since the last shot; with no
            // target, the fallback distance of 150 is never used for this test.
            if (currentTargetTankFar != null && (distance < AttackRadius) && _attackCooldownTimer > _attackCooldownMax)
            {
                StartActionShooting();
                _attackCooldownTimer = 0;
            }
            else if (currentTargetTankFar != null)
            {
                // The destination defaults to the far target. When blocked, it becomes a point 10
                // units up or down world Z from the tank, chosen by a coin flip, and the next
                // re-plan waits a random interval.
                Vector3 panic = currentTargetTankFar.position;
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
                    _aiRefresh = UnityEngine.Random.Range(AIRefreshMin,AIRefreshMax);

                }
                // Starting the timer at 0.444 shortens the wait. With the default 0.444 refresh,
                // the next re-plan comes on the next frame; a random 2 s refresh leaves about 1.56
                // s.
                _aiTimer = 0.444f;
                // A near target overrides both the far target and the sidestep point.
                if (currentTargetTankNear != null)
                {
                    agent.SetDestination(currentTargetTankNear.transform.position);
                }
                else
                {
                    agent.SetDestination(panic);
                }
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

        if (FiringParticles != null)
        {
            if(_firingPosArray.Length > 0)
            {
                // Moves the single shared muzzle effect onto the current firing point before it
                // plays.
                FiringParticles.gameObject.transform.position = _firingPosArray[_firingPosIndex].position;
                FiringParticles.gameObject.transform.rotation = _firingPosArray[_firingPosIndex].rotation;
            }
			_firingPosIndex ++;

            if(_firingPosIndex > _firingPosArray.Length -1)
            {
                _firingPosIndex = 0;
            }
            FiringParticles.gameObject.SetActive(true);
            FiringParticles.Play();


            // The shell is created at the far target's position and ExplodeL is called at once.
            // This happens only when FiringParticles is set, while ammo and the cooldowns change
            // either way.
            GameObject grenade = GameFactory.CreateGameObject("Game/GrenadeExplosive2", currentTargetTankFar.position, Quaternion.identity);
            grenade.GetComponent<Grenade>().IsEnemy = IsEnemy();
            grenade.GetComponent<Grenade>().ExplodeL();

        }
        AmmoCurrent--;
        _attackCooldownTimer = 0;
        // Volley length is 1 + [0,1] + 4 seconds, so 5 to 6; e.g. a random 0.3 gives 5.3 s.
        _shootCooldownTimerMax = 1f + UnityEngine.Random.value + 4f;
        


        // Integer Random.Range excludes the upper bound, so with three extra turrets the index is
        // 0, 1 or 2, and one turret fires per shot.
        _additionalTurretIndex = UnityEngine.Random.Range(0, _additionalTurrets.Length);
        if (_additionalTurrets.Length > 0)
        {
            _additionalTurrets[_additionalTurretIndex].OnFire(currentTargetTankFar, IsEnemy());
        }

        if (stopsWhenShoots)
        {
            // StartActionMovingToOpponent clears this halt when the volley ends.
            agent.isStopped = true;

			if(_scrollingUVsA != null)
				_scrollingUVsA.enabled = false;
			if(_scrollingUVsB != null)
				_scrollingUVsB.enabled = false;

        }
    }

    public void ActionShooting()
    {
        _aiTimer += Time.deltaTime;
        // Counted from the zero set just before the shot; because the timer is left above
        // _aiRefresh, the first moving step re-plans at once.
        if (_aiTimer > _shootCooldownTimerMax)
        {
            if (FiringParticles != null)
            {
                FiringParticles.gameObject.SetActive(false);
            }
            StartActionMovingToOpponent();
        }
    }

    private void UpdateCanSeeOpponent()
    {
        if (currentTargetTankFar == null)
        { _canSeeOpponent = false; return; }
        Vector3 target = currentTargetTankFar.position;
        // Opponents closer than 7 units count as visible without a ray test.
        if (Vector3.Distance(transform.position, currentTargetTankFar.position) < 7)
        { _canSeeOpponent = true; return; }

        // Aims 5 units above the target; any collider hit on the way marks the target as hidden.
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
        // Player and ally tanks scan the ally list, opponents the enemy list, so only the tank's
        // own side can block it.
        if (IsEnemy() == false) { list = GameModel.AllyAllUnits; }
        else { list = GameModel.EnemyAllUnits; }

        foreach (var item in list)
        {
            if (item != null && item != gameObject)
                if (Vector3.Distance(FrontPoint.position, item.transform.position) < 11 && item != null)
                    return true;
        }
        return false;
    }
    /// <summary>
    /// Same scan against the other side's list, with a wider 25-unit radius.
    /// </summary>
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




    void OnTriggerEnter(Collider other)
    {
        BaseCharacter character = other.GetComponent<BaseCharacter>();
        if (character != null)
        {
            if (character.IsEnemy() != IsEnemy())
            {
                // On contact with a unit of the other side, this tank loses a random share of that
                // unit's lives, scaled for non-enemy tanks by army size, and the unit loses 100.
                float multiplier = 1;
                if (IsEnemy())
                {
                }
                else
                {
                    // Factors stack: with 2 tanks the multiplier is 0 whatever the troops; with 4
                    // tanks and 8 troops it is 1.5, so a unit with 40 lives and a random 0.5
                    // removes 30.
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
        // Smoke shows while lives is below HealthForDamageParticles (40 by default) and is toggled
        // only when that state changes.
        bool isActive = lives < HealthForDamageParticles;
        if (isActive != DamageParticles.gameObject.activeSelf)
        {
            DamageParticles.gameObject.SetActive(isActive);
        }
    }

    public override void SetNewOpponent(Transform opponentTransform)
    {
        // Passes the new opponent to the main turret aim, if present, and to every extra turret.
        if (TurretAI != null)
            TurretAI.target = opponentTransform;
		for(int i = 0; i < _additionalTurrets.Length;i++)
		{
			_additionalTurrets[i].SetTarget(opponentTransform);
		}
    }
}
