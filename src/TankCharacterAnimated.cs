/*
 * Drives one tank through a small state machine in which `_action` holds the current per-frame
 * behaviour (idle, waiting, moving to an opponent, or shooting), and `OnUpdate` calls it every
 * frame. `OnStart` registers the tank and subscribes to the attack, defense and idle events of its
 * own side. It then starts attacking at once or idles until the attack event arrives. While
 * moving, a decision pass runs every `_aiRefresh` seconds: it picks targets, checks for allies
 * ahead, and either waits, steers the nav agent or fires a grenade-based shot. `Death` and
 * `DeathQuiet` both unregister the tank and destroy it, and only `Death` leaves a wreck and an
 * explosion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using scrollinguvs;

public class TankCharacterAnimated : BaseCharacter
{

    [SerializeField]
    string RUNNING = "moving_loop";
    [SerializeField]
    public string ATTACKING = "attack1";
    [SerializeField]
    string IDLE = "Idle";

    /// <summary>
    /// Current state callback, run once per frame by OnUpdate; every StartAction method replaces
    /// it, so it must be assigned before the first update.
    /// </summary>
    System.Action _action;
    public float AttackRadius = 30f;
    Vector3 _startPosition;
    float _aiTimer;
    public Transform _raycastPoint;
    float _attackCooldownTimer;
    /// <summary>
    /// Seconds between decision passes while moving; it starts at 0.444 and is re-rolled between
    /// AIRefreshMin and AIRefreshMax whenever allies block the way.
    /// </summary>
    float _aiRefresh = 0.444f;

    [SerializeField]
    public int AmmoMaxCount = 1;
    [SerializeField]
    public int AmmoCurrent = 1;

    public bool stopsWhenShoots;
    public Transform FiringPos;
    public ParticleSystem FiringParticles;
    public Rigidbody rigidbody;
    public Transform FrontPoint;

    public GameObject DestoyedPrefab;
    /// <summary>
    /// Minimum seconds between shots, counted by _attackCooldownTimer while moving.
    /// </summary>
    float _attackCooldownMax = 1f;
    float _startSpeed = 1f;
    float _startY;
    public ParticleSystem DamageParticles;
    public float HealthForDamageParticles = 40f;
    public float AIRefreshMin = 0.5f;
    public float AIRefreshMax = 3f;
    public float DamageMultiplier = 1f;
    public AISmoothLookAT TurretAI;
    public Transform Turret;
    Vector3 _oldPos = Vector3.zero;
    [SerializeField]
    float _minDistForWalkAnim = 0.05f;
    Vector3 _flank = Vector3.zero;
    [SerializeField]
    string _explosionGrenadePath = "Game/GrenadeExplosive2";

    [SerializeField]
    scrollinguvs.TankAllScrollingUVs _scrollingUVsAll;
    [SerializeField]
    GameObject _tankTreadA;
    [SerializeField]
    GameObject _tankTreadB;
    [SerializeField]
    TankRotatingWheels _rotatingWheels;
    [SerializeField]
    Animation _animation;
    ParticleSystem.EmissionModule _damageParticlesEmission;
    [SerializeField]
    GameObject[] _damagedStates;
    [SerializeField]
    Rigidbody _rigidbody;
    /// <summary>
    /// Set by NewFlank when allies are close in front, cleared by the next NewFlank without them;
    /// while true, allies ahead no longer send the tank into the wait state.
    /// </summary>
    bool _largeFlank;
    /// <summary>
    /// Seconds to stay in the wait state, re-rolled to 4..7 (integer Range excludes 8) on every
    /// StartActionWait.
    /// </summary>
    int _maxWaitTime = 5;
    /// <summary>
    /// How long the shooting state lasts before moving resumes; StartActionShooting sets it to
    /// between 5 and 6 seconds.
    /// </summary>
    float _shootCooldownTimerMax = 2f;

    /// <summary>
    /// Called repeatedly through InvokeRepeating, and resets the flank offset before deciding.
    /// Against a tank target, or with no near target, it picks x in -30..29 and z in -200..199.
    /// Against a non-tank target the offset stays zero.
    /// </summary>
    void NewFlank()
    {
        _flank = Vector3.zero;
        _largeFlank = false;
        if (TurretAI != null)
        {
            if (currentTargetTankNear != null)
            {
                BaseCharacter target = currentTargetTankNear.GetComponent<BaseCharacter>();
                if (target != null)
                {
                    if (target.IsTank)
                    {
                        _flank = new Vector3(UnityEngine.Random.Range(-30, 30), 0f, UnityEngine.Random.Range(-200, 200));
                        if (AreAlliesInFront())
                        {
                            _largeFlank = true;
                        }
                    }
                    else

                        _flank = Vector3.zero;
                }
            }
            else
            {
                _flank = new Vector3(UnityEngine.Random.Range(-30, 30), 0f, UnityEngine.Random.Range(-200, 200));
                if (AreAlliesInFront())
                {
                    _largeFlank = true;
                }
            }
        }
    }


    /**
        Functionalities that need to execute after every enable
    **/
    public override void OnEnableBaseCharacter()
    {

    }

    /**
        Functionalities that need to execute after every disable
    **/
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

    /**
        Functionalities that need to execute after every cycle
    **/
    public override void OnUpdate()
    {
        // Runs the current state; OnStart assigns it through RecieveCommandAttack or
        // StartActionIdle.
        _action();
        // At zero lives or below the tank dies.
        if (lives <= 0)
            Death();

        // Pins the height to the spawn height each frame so agent or physics movement never
        // changes y.
        transform.position = new Vector3(transform.position.x, _startY, transform.position.z);
    }

    public void PlayAnimationSafe(string name)
    {

        // Restarts the clip only when it differs from the last one played, so calling this on
        // every decision pass does not restart a looping animation from frame zero.
        if (_animation.clip.name != name)
        {
            _animation.Play(name);
            // Recording the played clip is what lets the name comparison above detect the current
            // animation.
            _animation.clip = _animation[name].clip;
        }

    }

    public void PlayAnimationForce(string name)
    {
        _animation.Play(name);
        _animation.clip = _animation[name].clip;
    }

    void StartActionWait()
    {
        PlayAnimationForce(IDLE);
        // Zero speed plus isStopped halts the agent; moving resumes by restoring _startSpeed in
        // ActionMovingToOpponent.
        agent.speed = 0;
        agent.isStopped = true;
        _maxWaitTime = UnityEngine.Random.Range(4, 8);
        _action = ActionWait;

        _aiTimer = 0f;
        // The turret stops tracking while waiting; both ways out of ActionWait turn it back on.
        if (TurretAI != null)
        {
            TurretAI.enabled = false;
        }

        // Clears leftover physics motion so the tank does not drift while stopped.
        if (_rigidbody != null)
        {
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.angularVelocity = Vector3.zero;
        }


    }

    void ActionWait()
    {
        _aiTimer += Time.deltaTime;
        // Example: with _maxWaitTime 6, the check runs once about 6 s have passed since
        // StartActionWait.
        if (_aiTimer > _maxWaitTime)
        {
            _aiTimer = 0f;



            // About a 45% chance to resume moving regardless of blockers.
            if (UnityEngine.Random.value > 0.55f)
            {
                if (TurretAI != null)
                {
                    TurretAI.enabled = true;
                }
                StartActionMovingToOpponent();
            }

            else
            {
                bool alliesInFront = AreAlliesInFront();

                // Otherwise the tank leaves only when the way is clear, and it rolls again after
                // another full wait period because the timer was reset.
                if (!alliesInFront)
                {
                    if (TurretAI != null)
                    {
                        TurretAI.enabled = true;
                    }
                    StartActionMovingToOpponent();
                }
            }
        }
    }

    public override void OnStart()
    {
        IsTank = true;
        // The interval of 5..14 s is rolled once, so each tank re-flanks at its own fixed rate
        // starting immediately.
        InvokeRepeating("NewFlank", 0, UnityEngine.Random.Range(5, 15));
        SetTreadTrails(false);
        if (FiringParticles != null)
            FiringParticles.gameObject.SetActive(false);


        // The player side's tanks are added to this list; Death and DeathQuiet remove them again.
        if (!IsEnemy())
            GameModel.PlayerTanks.Add(gameObject);

        gameObject.AddComponent<RemoveNearbyFormationButtons>();

        if (_scrollingUVsAll != null)
        {
            _scrollingUVsAll.SetUVsActive(false);
        }

        // Stored so that moving can restore the agent speed after waiting sets it to zero.
        _startSpeed = agent.speed;
        _startY = transform.position.y;
        DamageParticles.gameObject.SetActive(false);
        // The side decides which GameModel command events drive this tank; only the player side
        // also listens for the win event.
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


        if (!IsEnemy() && IsAlly())
        {
        }

        // A tank spawned after the game has started attacks immediately instead of waiting for the
        // attack event.
        if (GameModel.GameStarted)
        {
            RecieveCommandAttack();
        }
        else
        {
            StartActionIdle();
        }
    }


    void LateRemoveTank()
    {
        // Example: with EnemyTanks at 5 this lowers it to 4 and removes the tank without a wreck;
        // at 3 or fewer nothing happens.
        if (GameModel.EnemyTanks > 3)
        {
            GameModel.EnemyTanks--;
            DeathQuiet();
        }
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
        // Exact position equality, so any movement at all since SetStartPos keeps the tank alive.
        if (_startPosition == transform.position)
            Death();
    }

    /// <summary>
    /// Removal without sound, explosion or wreck, but it still reports the death to GameModel by
    /// side and counts enemy kills.
    /// </summary>
    public void DeathQuiet()
    {
        GameModel.PlayerTanks.Remove(gameObject);

        Vector3 effectPos = new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z);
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


        Vector3 effectPos = new Vector3(transform.position.x, transform.position.y + 4f, transform.position.z);
        // When damaged-state variants exist, one is chosen at random and registered as a troop of
        // the same side, so the wreck remains part of the scene's unit lists. The DestoyedPrefab
        // fallback is not registered.
        if (_damagedStates.Length > 0)
        {
            int index = UnityEngine.Random.Range(0, _damagedStates.Length);
            GameObject newDestroyed = Instantiate(_damagedStates[index], transform.position, transform.rotation);
            // The explosion appears 4 units above the tank's position.
            GameObject eff = GameFactory.CreateGameObject("Game/Explosion4L", effectPos, Quaternion.identity);
            if (IsEnemy())
            {
                GameModel.AddEnemyTroop(newDestroyed.transform);
            }
            else
            {
                GameModel.AddPlayerTroop(newDestroyed.transform);
            }
        }
        else
        {
            GameObject newDestroyed = Instantiate(DestoyedPrefab, transform.position, transform.rotation);
            GameObject eff = GameFactory.CreateGameObject("Game/Explosion4L", effectPos, Quaternion.identity);
        }

        Destroy(gameObject);

    }

    public void StartActionMovingToOpponent()
    {
        if (agent != null)
        {
            // A tank that cannot path on the nav mesh is destroyed rather than left stuck.
            if (!agent.isOnNavMesh)
            {
                StartActionIdle();
                Death();
                return;
            }

            _animation.Play(RUNNING);
            agent.isStopped = false;
            if (_scrollingUVsAll != null)
            {
                _scrollingUVsAll.SetUVsActive(true);



            }
            if (_rotatingWheels != null)
            {
                _rotatingWheels.enabled = true;
            }

        }
        _action = ActionMovingToOpponent;
    }


    public void ActionMovingToOpponent()
    {
        // Both timers run every frame, but all decisions happen only on passes spaced by
        // _aiRefresh.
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

            bool alliesInFront = AreAlliesInFront();
            // Allies within 11 units of the front point stop the tank unless a large flank is in
            // effect.
            if (alliesInFront && !_largeFlank)
            {
                StartActionWait();
                return;
            }
            else
            {
                // Chooses the running or idle animation depending on whether the tank moved more
                // than _minDistForWalkAnim (0.05 by default) away from _oldPos.
                float movedDistance = Vector3.Distance(transform.position, _oldPos);
                if (movedDistance > _minDistForWalkAnim)
                {
                    PlayAnimationSafe(RUNNING);
                }
                else
                {
                    PlayAnimationSafe(IDLE);
                }
                _oldPos = transform.position;
                agent.speed = _startSpeed;
                if (_scrollingUVsAll != null)
                {
                    _scrollingUVsAll.SetUVsActive(true);
                }
                if (_rotatingWheels != null)
                {
                    _rotatingWheels.enabled = true;
                }
            }
            _aiTimer = 0f;

            if (currentTargetTankFar != null)
            {
                distance = Vector3.Distance(transform.position, currentTargetTankFar.transform.position);
            }
            else
            {
                // With no far target, distance falls back to 150, which is beyond the default
                // AttackRadius of 30, so no shot is attempted.
                distance = 150;
            }
            // Example: target 20 units away with AttackRadius 30 and 1.2 s since the last shot
            // switches to shooting; at 0.8 s the tank keeps steering instead.
            if (currentTargetTankFar != null && distance < AttackRadius && _attackCooldownTimer > _attackCooldownMax)
            {
                StartActionShooting();
                _attackCooldownTimer = 0f;
            }
            else if (currentTargetTankFar != null)
            {
                Vector3 pos = currentTargetTankFar.position;

                // When blocked by allies, the tank sidesteps 10 units along z from its own
                // position instead of heading for the far target.
                if (alliesInFront)
                {
                    pos = transform.position;
                    if (UnityEngine.Random.value > 0.5f)
                    {
                        pos.z += 10;
                    }
                    else
                    {
                        pos.z -= 10;
                    }
                    _aiRefresh = UnityEngine.Random.Range(AIRefreshMin, AIRefreshMax);
                }

                // Presetting the timer shortens the wait before the next pass; with _aiRefresh
                // 0.444 the next frame already re-evaluates.
                _aiTimer = 0.444f;
                // A near target takes priority over the far target or sidestep point as the
                // destination.
                if (currentTargetTankNear != null)
                {
                    agent.SetDestination(currentTargetTankNear.transform.position);
                }
                else
                {
                    agent.SetDestination(pos);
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

    /// <summary>
    /// Only called when currentTargetTankFar is set, which the grenade spawn below relies on.
    /// </summary>
    public void StartActionShooting()
    {

        _action = ActionShooting;
        if (FiringParticles != null)
        {
            FiringParticles.gameObject.SetActive(true);

            FiringParticles.Play();
        }
        AmmoCurrent--;
        _attackCooldownTimer = 0f;
        // Gives a state length between 5 and 6 seconds; ActionShooting measures it with _aiTimer,
        // which the decision pass reset to zero just before.
        _shootCooldownTimerMax = 1f + UnityEngine.Random.value + 4f;

        // The shell is not flown: an explosive is created directly at the target and detonated at
        // once, carrying this tank's side so the explosion can tell friend from foe.
        GameObject grenadGO = GameFactory.CreateGameObject(_explosionGrenadePath, currentTargetTankFar.position, Quaternion.identity);
        Grenade grenadeComp = grenadGO.GetComponent<Grenade>();
        grenadeComp.IsEnemy = IsEnemy();
        grenadeComp.ExplodeL();

        // With stopsWhenShoots set, the tank halts its agent, tread scrolling and wheels while
        // firing; StartActionMovingToOpponent restarts them.
        if (stopsWhenShoots)
        {
            agent.isStopped = true;
            if (_scrollingUVsAll != null)
            {
                _scrollingUVsAll.SetUVsActive(false);
            }
            if (_rotatingWheels != null)
            {
                _rotatingWheels.enabled = false;
            }
        }
    }
    public void ActionShooting()
    {
        _aiTimer += Time.deltaTime;
        if (_aiTimer > _shootCooldownTimerMax)
        {
            if (FiringParticles != null)
                FiringParticles.gameObject.SetActive(false);
            StartActionMovingToOpponent();
        }
    }

    void UpdateCanSeeOpponent()
    {
        if (currentTargetTankFar == null)
        {
            _canSeeOpponent = false;
            return;
        }

        var opponent = currentTargetTankFar.position;

        // Targets closer than 7 units count as visible without a raycast.
        if (Vector3.Distance(transform.position, currentTargetTankFar.position) < 7)
        {
            _canSeeOpponent = true;
            return;
        }

        // The ray aims 5 units above the target's pivot, and any collider hit along the way blocks
        // sight.
        opponent.y += 5f;

        if (Physics.Linecast(_raycastPoint.position, opponent))
        {
            _canSeeOpponent = false;
            return;
        }
        _canSeeOpponent = true;
    }

    /// <summary>
    /// Checks this tank's own side, skipping itself, for any unit within 11 units of FrontPoint;
    /// the first match returns true.
    /// </summary>
    public bool AreAlliesInFront()
    {


        List<GameObject> listToCheck;
        if (!IsEnemy())
        {
            listToCheck = GameModel.AllyAllUnits;
        }
        else
        {
            listToCheck = GameModel.EnemyAllUnits;
        }

        foreach (GameObject unit in listToCheck)
        {
            if (unit != null && unit != gameObject)
            {
                var dist = Vector3.Distance(FrontPoint.position, unit.transform.position);
                if (dist < 11f && unit != null)
                {
                    return true;

                }



            }

        }
        return false;

    }


    /// <summary>
    /// Checks the opposing side's units against a wider 25 unit radius around FrontPoint.
    /// </summary>
    public bool EnemiesInFront()
    {


        List<GameObject> listToCheck;
        if (IsEnemy())
        {
            listToCheck = GameModel.AllyAllUnits;
        }
        else
        {
            listToCheck = GameModel.EnemyAllUnits;
        }

        foreach (GameObject unit in listToCheck)
        {
            if (unit != null)
            {
                var dist = Vector3.Distance(FrontPoint.position, unit.transform.position);
                if (dist < 25f && unit != null)
                {
                    return true;

                }



            }

        }
        return false;

    }




    private void OnTriggerEnter(Collider other)
    {
        BaseCharacter otherEnemy = other.GetComponent<BaseCharacter>();
        // Only a non-enemy tank hitting an enemy character deals ramming damage, so the exchange
        // is computed once per contact.
        if (otherEnemy != null && otherEnemy.IsEnemy() && !IsEnemy())
        {

            // The rammed enemy takes 60 damage. This becomes 150 when the player has fewer troops
            // than MinTroopsCountA, 270 below only B, and 675 below both.
            float dmg = 60;
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
            {
                dmg *= 2.5f;
            }
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
            {
                dmg *= 4.5f;
            }

            // The tank's own ramming cost shrinks the same way: 10, then 5, 2.5, or 1.25.
            float dmgSelf = 10;
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
            {
                dmgSelf *= 0.5f;
            }
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
            {
                dmgSelf *= 0.25f;
            }

            lives -= dmgSelf;
            otherEnemy.lives -= dmg;
        }


    }

    float distance;
    bool _canSeeOpponent;
    public override void OnRecieveDamage()
    {
        // Smoke shows while lives are under HealthForDamageParticles (40 by default), and
        // SetActive runs only when that state changes.
        var state = lives < HealthForDamageParticles;
        if (state != DamageParticles.gameObject.activeSelf)
        {
            DamageParticles.gameObject.SetActive(state);
        }
    }

    public override void SetNewOpponent(Transform opponentTransform)
    {
        // Hands the new opponent to the turret aiming component; TurretAI must be assigned here,
        // unlike the null-checked uses elsewhere.
        TurretAI.target = opponentTransform;
    }






}
