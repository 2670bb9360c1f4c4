/*
 * Drives a missile tank through a small state machine held in the _action delegate. OnStart
 * subscribes to its team's command events and starts in either the moving or the idle state, and
 * OnUpdate runs the current state every frame, then checks for death and pins the height. The
 * moving state decides on a timer: it picks a target, waits if friendly units crowd the front
 * point, otherwise steers toward the target plus a random flank offset, and switches to shooting
 * when the target is close, visible and off cooldown. Shooting fires from the missile containers
 * in turn and then returns to moving, and Death registers the loss and leaves wreck effects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
 

public class TankCharacterMissilesAnimated : BaseCharacter
{
    /// <summary>
    /// Current per-frame state handler (wait, moving, shooting or idle). OnUpdate invokes it
    /// without a null check, so OnStart must assign it before the first update, which it does
    /// through RecieveCommandAttack or StartActionIdle.
    /// </summary>
    System.Action _action;

    /// <summary>
    /// When true, StartActionShooting stops the agent and the tread scrolling while the shot plays
    /// out.
    /// </summary>
    public bool stopsWhenShoots = false;
    /// <summary>
    /// When true, OnStart overwrites stopsWhenShoots with a coin flip, so each spawned tank either
    /// halts or keeps rolling while firing.
    /// </summary>
    public bool stopsWhenShootsRandom = false;
    Vector3 _startPosition;

    /// <summary>
    /// Shared by the wait, moving and shooting states; each state counts it up and compares it
    /// against its own limit, so state changes reset or preset it.
    /// </summary>
    float _aiTimer;
    public Transform _raycastPoint;
    /// <summary>
    /// Counts up only in the moving state and must exceed _attackCooldownMax (1 s) before another
    /// shot is allowed; OnForceShoot and the shot decision reset it.
    /// </summary>
    float _attackCooldownTimer;
    
    public Transform FiringPos;
    public ParticleSystem FiringParticles;
    public Rigidbody rigidbody;
    public Transform FrontPoint;
  

    

    public Transform Turret;
    public GameObject DestoyedPrefab;
    /// <summary>
    /// Height captured in OnStart; OnUpdate and each new destination force Y back to it so the tank
    /// never climbs or sinks.
    /// </summary>
    float _startY;

    public ParticleSystem DamageParticles;
    ParticleSystem.EmissionModule _damageParticlesEmission;
    public AISmoothLookAT TurretAI;
    [SerializeField] scrollinguvs.ScrollingUVs _scrollingUVsA;
    [SerializeField] scrollinguvs.ScrollingUVs _scrollingUVsB;
    [SerializeField] GameObject _tankTreadA;
    [SerializeField] GameObject _tankTreadB;
    /// <summary>
    /// Missile launchers fired in rotation; _missileIndex is the next one to fire and wraps back to
    /// 0 after the last.
    /// </summary>
    [SerializeField] TankMissileContainer[] _missileContainers;
    int _missileIndex;

    /// <summary>
    /// Clip names handed to _animation; they must match clips on that Animation component or Play
    /// and the clip lookup in PlayAnimationSafe fail.
    /// </summary>
    [SerializeField] private string RUNNING = "moving_loop";
    [SerializeField] public string ATTACKING = "attack1";
    [SerializeField] private string IDLE = "Idle";
    [SerializeField] public string DEATH = "death";
    [SerializeField]
    Animation _animation;

    [SerializeField] string _debugText;
    public float AttackRadius = 30;
    /// <summary>
    /// Seconds between decisions in the moving state. It starts at 0.444 and is rerolled between
    /// AIRefreshMin and AIRefreshMax whenever allies are ahead.
    /// </summary>
    float _aiRefresh = 0.444f;

    [SerializeField] public int AmmoMaxCount = 1;
    /// <summary>
    /// Decremented once per shot by OnForceShoot.
    /// </summary>
    [SerializeField] public int AmmoCurrent = 1;

    float _attackCooldownMax = 1;
    float _startSpeed = 1;
    public float HealthForDamageParticles = 40;
    public float AIRefreshMin = 0.5f;
    public float AIRefreshMax = 3f;
    [SerializeField] GameObject[] _damagedStates;
    /// <summary>
    /// Position at the previous moving decision; the distance from it picks the running or idle
    /// clip.
    /// </summary>
    Vector3 _oldPos = Vector3.zero;
    [SerializeField] float _minDistForWalkAnim = 0.05f;
    [SerializeField] Rigidbody _rigidbody;
    float distance;
    /// <summary>
    /// Time of the last clip change; PlayAnimationSafe refuses changes within 0.6 s of it.
    /// </summary>
    float _lastAnimChangeTime;
    Vector3 _flank = Vector3.zero;
    /// <summary>
    /// Seconds to stay in the wait state, rerolled by StartActionWait to 2 or 3 (the integer
    /// Random.Range excludes its upper bound).
    /// </summary>
    int _maxWaitTime = 5;
    /// <summary>
    /// How long the shooting state lasts, set by OnForceShoot to between 1 and 2 seconds.
    /// </summary>
    float _shootCooldownTimerMax = 2;
    /// <summary>
    /// Set when NewFlank adds the extra sideways push for blocked tanks; while set, the moving
    /// state drives on past allies instead of waiting.
    /// </summary>
    bool _largeFlank;
    bool _canSeeOpponent;
    /// <summary>
    /// Rerolls the flank offset added to every destination. Runs every few seconds through
    /// InvokeRepeating and each time moving starts. Only does anything when TurretAI is set;
    /// otherwise the offset stays zero. A non-tank near target gets zero offset so the tank drives
    /// straight at it; a tank target or no near target gets integer x in -30..29 and z in
    /// -200..199.
    /// </summary>
    void NewFlank()
    {
        _flank = Vector3.zero;
         
        if (TurretAI != null)
        {
            if (currentTargetTankNear != null)
            {
                // If the near target carries no BaseCharacter the offset stays at the zero set
                // above.
                BaseCharacter unit = (currentTargetTankNear).GetComponent<BaseCharacter>();
                if (unit != null)
                {
                    if (unit.IsTank)
                    {
                        _flank = new Vector3(Random.Range(-30,30),0,Random.Range(-200,200));
                        // When allies block the front, x is pushed up to 99 further, positive for
                        // the enemy team and negative for others, so the two sides sidestep in
                        // opposite directions; e.g. x 10 plus 60 gives 70.
                        if (AreAlliesInFront())
                        {
                            if (IsEnemy())
                            {
                                _flank.x +=Random.Range(0,100);
                            }
                            else
                            {
                                _flank.x -= Random.Range(0, 100);
                            }
                            _largeFlank = true;
                        }
                        
                    }
                    else
                    {
                        _flank = Vector3.zero;
                    }
                }
            }
            else
            {
                 _flank = new Vector3(Random.Range(-30, 30), 0, Random.Range(-200, 200));
                if (AreAlliesInFront())
                {
                    if (IsEnemy())
                    {
                        _flank.x += Random.Range(0, 100);
                    }
                    else
                    {
                        _flank.x -= Random.Range(0, 100);
                    }
                    _largeFlank = true;
                }
            }
        }
    }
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
        // The state runs before the death check, so a state change made this frame still happens
        // before the tank can be removed.
        _action();

        if (currentTargetTankFar != null)
        {
        }
        // Death comes at zero lives or below, and the global flag can suspend all deaths.
        if (lives <= 0 && GameModel.CharactersCanDie)
        {
            Death();
        }
        transform.position = new Vector3(transform.position.x, _startY, transform.position.z);
    }
    public override void OnStart()
    {
        if (this.stopsWhenShootsRandom)
        {
            if (Random.value > 0.5)
            {
                stopsWhenShoots = true;
            }
            else
            {
                stopsWhenShoots = false;
            }
        }
        // Invoked by name; the repeat interval is drawn once here as a whole number from 5 to 14
        // seconds.
        InvokeRepeating("NewFlank", 0, Random.Range(5, 15));
        IsTank = true;
        // Tread trails and UV scrolling stay off until the tank first moves.
        SetTreadTrails(false);
        if (FiringParticles != null)
        {
            FiringParticles.gameObject.SetActive(false);
           
        }
     
            gameObject.AddComponent<RemoveNearbyFormationButtons>();
       
        if (_scrollingUVsA != null)
        {
            _scrollingUVsA.enabled = false;
        }
        if (_scrollingUVsB != null)
        {
            _scrollingUVsB.enabled = false;
        }
        // Speed is kept so the wait and shooting states can zero agent.speed and the moving state
        // can restore it.
        _startSpeed = agent.speed;
        _startY = transform.position.y;
        if (DamageParticles != null)
        {
            
            DamageParticles.gameObject.SetActive(false);

        }
        // Enemy tanks obey the opponent command events; every other tank obeys the player events.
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
        // A tank spawned after the game has started attacks at once; otherwise it idles until an
        // attack command arrives.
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
        if (_tankTreadA!=null&&_tankTreadB != null)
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

    
    /// <summary>
    /// Fires one shot. It resets the attack cooldown, sets how long the shooting state lasts, and
    /// launches from the next container toward currentTargetTankFar; with three containers the
    /// order is 0, 1, 2, 0.
    /// </summary>
    public void OnForceShoot()
    {
        AmmoCurrent--;
        _attackCooldownTimer = 0;

        _shootCooldownTimerMax = 1 + Random.value;
        if (FiringParticles != null)
        {
            FiringParticles.gameObject.SetActive(true);
        }
        if (this._missileContainers.Length > 0)
        {
            this._missileContainers[_missileIndex].LaunchMissileCommand(this.gameObject, this.currentTargetTankFar);
            _missileIndex++;
            if (_missileIndex > _missileContainers.Length - 1)
            {
                _missileIndex = 0;
            }
        }
    }
    void SetStartPos()
    {
        _startPosition = transform.position;

    }
    void CheckStartPos()
    {
        if (_startPosition == transform.position)
        {
            Death();
        }
    }
    /// <summary>
    /// Removes the tank with no effects. The team check tries IsAlly first, then IsEnemy, and
    /// anything else counts as a player troop.
    /// </summary>
    public void DeathQuiet()
    {
        Vector3 effectPos = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);



        if (IsAlly())
        {
            GameModel.RegisterAllyTroopDeath(transform);
        }
        else
        if (IsEnemy())
        {
            Manager.enemiesKilled++;
            GameModel.RegisterEnemyTroopDeath(transform);
        }
        else
        {
            GameModel.RegisterPlayerTroopDeath(transform);
        }
       
        GameObject.Destroy(this.gameObject);
    }
    /// <summary>
    /// Plays a sound, registers the death with the tank's team, then either leaves wreckage and
    /// destroys the tank at once (when DestoyedPrefab is set) or plays the death clip with a
    /// two-second removal timer.
    /// </summary>
    public void Death()
    {
        Vector3 effectPos = new Vector3(transform.position.x , transform.position.y+4, transform.position.z);



        Vector3 soldierPos = new Vector3(transform.position.x , transform.position.y + 10 , transform.position.z);


        GameSounds.Instance.PlaySplatSounds(transform.position);

        if (IsAlly())
        {
            GameModel.RegisterAllyTroopDeath(transform);
        }
        else
        if (IsEnemy())
        {
            Manager.enemiesKilled++;
            GameModel.RegisterEnemyTroopDeath(transform);
        }
        else
        {
            GameModel.RegisterPlayerTroopDeath(transform);
        }
        if (DestoyedPrefab != null)
        {
            
            // DestoyedPrefab only gates this branch: when damaged-state variants exist, a random
            // variant is spawned instead of DestoyedPrefab, with an explosion 4 units above.
            if (_damagedStates.Length > 0)
            {
                int stateIndex = Random.Range(0, _damagedStates.Length);
                var wreck = GameObject.Instantiate(_damagedStates[stateIndex], transform.position, transform.rotation);
                GameObject go = GameFactory.CreateGameObject("Game/Explosion4L", effectPos, Quaternion.identity);
                // The wreck variant is added to the same side's troop list, so it stays in that
                // side's unit bookkeeping after the tank is gone.
                if (IsEnemy())
                {
                    GameModel.AddEnemyTroop(wreck.transform);
                }
                else
                {
                    GameModel.AddPlayerTroop(wreck.transform);
                }
            }
            else
            {
                var wreck = GameObject.Instantiate(DestoyedPrefab, transform.position, transform.rotation);
         
                GameObject go = GameFactory.CreateGameObject("Game/Explosion4L", effectPos, Quaternion.identity);
                GameObject soldier = null;
                if (IsEnemy())
                {
                    soldier = GameFactory.CreateGameObject("Units/SoldierPistolBEjectingEnemy", soldierPos);
                }
                else
                {
                    soldier = GameFactory.CreateGameObject("Units/SoldierPistolBEjecting", soldierPos);
                }
                // The ejecting soldier prefab must carry SoldierEjecting; it inherits the tank's
                // team and appears 10 units up.
                soldier.GetComponent<SoldierEjecting>().IsEnemy = this.IsEnemy();
            }
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            // Disabled, the dying tank stops updating, so Death runs once while the clip plays.
            enabled = false;
            if (DEATH != string.Empty)
            {
                DestroyAfterTime deathTimer = gameObject.AddComponent<DestroyAfterTime>();
                deathTimer.TimerMax = 2;
                // Stopping the agent keeps the dying tank in place while the death clip plays.
                agent.speed = 0;
                _animation.Play(DEATH);

            }
        }
    }
    /// <summary>
    /// Enters the moving state with a fresh flank. A tank not on the NavMesh is killed instead,
    /// because its agent cannot take destinations. If agent is null, only the state is switched.
    /// </summary>
    public void StartActionMovingToOpponent()
    {
        NewFlank();
        if (agent != null)
        {
            if (!agent.isOnNavMesh)
            {
                StartActionIdle();
                Death();
                return;
            }
            _animation.Play(RUNNING);
           

            agent.isStopped = false;
           
                if (_scrollingUVsA != null)
                {
                    _scrollingUVsA.enabled = true;
                }
                if (_scrollingUVsB != null)
                {
                    _scrollingUVsB.enabled = true;
                }
           

        }
            _action = ActionMovingToOpponent;
    }
    /// <summary>
    /// Changes clip only if it differs from the current one and 0.6 s have passed, so movement
    /// hovering near _minDistForWalkAnim does not flicker between running and idle. Storing the
    /// clip keeps the name comparison in step with what is playing.
    /// </summary>
    public void PlayAnimationSafe(string name)
    {
        if (_animation.clip.name != name && Time.timeSinceLevelLoad > _lastAnimChangeTime+0.6f)
        {
            _animation.Play(name);
            _animation.clip = _animation[name].clip;
            _lastAnimChangeTime = Time.timeSinceLevelLoad;
        }
    }
    /// <summary>
    /// Bypasses both checks but still stamps the time, so a following safe change waits 0.6 s.
    /// </summary>
    public void PlayAnimationForce(string name)
    {
        _animation.Play(name);
        _animation.clip = _animation[name].clip;
        _lastAnimChangeTime = Time.timeSinceLevelLoad;
    }
    /// <summary>
    /// Full stop for the wait state: agent halted, treads frozen and turret aiming disabled. The
    /// rigidbody velocities are cleared so physics does not carry the tank on while the agent is
    /// stopped.
    /// </summary>
    void StartActionWait()
    {
        _debugText = "TANK ActionWait";
        PlayAnimationForce(IDLE);
        agent.speed = 0;
        agent.isStopped = true;
        _maxWaitTime = UnityEngine.Random.Range(2, 4);
        if (_scrollingUVsA != null)
        {
            _scrollingUVsA.enabled = false;
        }
        if (_scrollingUVsB != null)
        {
            _scrollingUVsB.enabled = false;
        }
        _action = ActionWait;
        _aiTimer = 0;
        if (TurretAI != null)
        {
            TurretAI.enabled = false;
        }
        if (_rigidbody != null)
        {
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.angularVelocity = Vector3.zero;
        }
    }
    /// <summary>
    /// After 2 or 3 seconds there is a 45% chance to resume moving regardless of blockers.
    /// Otherwise it resumes only if the front is clear; if it is still blocked, the timer restarts
    /// for another full wait. Either way out re-enables the turret.
    /// </summary>
    void ActionWait()
    {
        _aiTimer += Time.deltaTime;
        if (_aiTimer > _maxWaitTime)
        {
            _aiTimer = 0;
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
                bool alliesAheadAvailable = AreAlliesInFront();
               
                if (!alliesAheadAvailable)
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
    /// <summary>
    /// Called every frame, but decides only when _aiTimer passes _aiRefresh. Order per decision:
    /// NavMesh check, target search, visibility check, wait-or-move choice, then shoot or set a
    /// destination.
    /// </summary>
    public void ActionMovingToOpponent()
    {
        _debugText = "TANK ActionMovingToOpponent";
        _aiTimer += Time.deltaTime;
        _attackCooldownTimer += Time.deltaTime;
        
        if (_aiTimer > _aiRefresh)
        {

            if (!agent.isOnNavMesh)
            {
                Death();
                return;
              
            }
            findCurrentOpponentTank();
            // Visibility is judged against the target just chosen.
            UpdateCanSeeOpponent();

            bool alliesAheadAvailable = AreAlliesInFront();
            if (alliesAheadAvailable&&!_largeFlank)
            {
               
                StartActionWait();
                return;
            }
            else
            {
                // After 85 s of level time, each decision has a 30% chance to clear the large
                // flank, letting the tank queue behind allies again.
                if (UnityEngine.Random.value > 0.7f &&Time.timeSinceLevelLoad>85f)
                {
                    _largeFlank = false;
                }
              

                // Movement since the last decision chooses the clip; e.g. 0.03 units against the
                // 0.05 threshold plays idle.
                float currDist = Vector3.Distance(transform.position, _oldPos);
                _debugText += "currDist =" + currDist;
                if (currDist > _minDistForWalkAnim)
                {
                    PlayAnimationSafe(RUNNING);
                }
                else
                {
                    PlayAnimationSafe(IDLE);
                }
                _oldPos = transform.position;
                agent.speed = _startSpeed;

                agent.isStopped = false;
                if (_scrollingUVsA != null)
                {
                    _scrollingUVsA.enabled = true;
                }
                if (_scrollingUVsB != null)
                {
                    _scrollingUVsB.enabled = true;
                }
            }
           

            _aiTimer = 0;
            if (currentTargetTankFar != null)
            {
                distance = Vector3.Distance(transform.position, currentTargetTankFar.transform.position);

            }
            else
            {
                // With no target, 150 stands in as the distance; the shot condition also requires
                // a target.
                distance = 150;
            }
            // A shot needs a target within AttackRadius, the cooldown passed and a clear line of
            // sight. Because this is checked after _aiTimer was zeroed, the shooting state starts
            // its own timer from 0.
            if (currentTargetTankFar != null && distance < AttackRadius && _attackCooldownTimer > _attackCooldownMax && _canSeeOpponent)
            {
                StartActionShooting();
                _attackCooldownTimer = 0;
            }
            else
            if (currentTargetTankFar != null)
            {
               
                Vector3 opponentTarget = currentTargetTankFar.position;
                // Reached with allies ahead only when the large flank is set; the tank then
                // sidesteps 10 units along z from where it stands instead of heading for the
                // target, and its decision interval is rerolled.
                if (alliesAheadAvailable)
                {
                    opponentTarget = transform.position;
                    
                    if (UnityEngine.Random.value > 0.5f)
                    {
                        opponentTarget.z += 10;
                    }
                    else
                    {
                        opponentTarget.z -= 10;
                    }
                    _aiRefresh = UnityEngine.Random.Range(AIRefreshMin, AIRefreshMax);
                }
                // Presetting to 0.444 brings the next decision that much sooner; with _aiRefresh
                // at 0.444 it comes on the next frame, and with 2 s after about 1.56 s.
                _aiTimer = 0.444f;
                agent.SetDestination(opponentTarget +_flank );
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
    /// Switches to shooting and fires. When firing particles and a target both exist, it also
    /// spawns an explosive grenade at the target and detonates it at once, tagged with this tank's
    /// team.
    /// </summary>
    public void StartActionShooting()
    {
        
        _action = ActionShooting;
        OnForceShoot();
        if (FiringParticles != null && currentTargetTankFar!=null)
        {
            FiringParticles.gameObject.SetActive(true);
            FiringParticles.Play();

            GameObject go = GameFactory.CreateGameObject("Game/GrenadeExplosive2", currentTargetTankFar.transform.position, Quaternion.identity);
            go.GetComponent<Grenade>().IsEnemy = this.IsEnemy();
            go.GetComponent<Grenade>().ExplodeL();
        }
        
        if (stopsWhenShoots)
        {
            agent.isStopped = true;
            agent.speed = 0;
            if (_scrollingUVsA != null)
            {
                _scrollingUVsA.enabled = false;
            }
            if (_scrollingUVsB != null)
            {
                _scrollingUVsB.enabled = false;
            }
            PlayAnimationSafe(IDLE);
        }
    }
    /// <summary>
    /// Holds for 1 to 2 seconds (set by OnForceShoot), hides the muzzle particles and goes back to
    /// moving, which also rerolls the flank.
    /// </summary>
    public void ActionShooting()
    {
        _aiTimer += Time.deltaTime;
        _debugText = "ActionShooting";

        if (_aiTimer > _shootCooldownTimerMax)
        {
            if (FiringParticles != null)
            {
                FiringParticles.gameObject.SetActive(false);
            }
            StartActionMovingToOpponent();
        }
    }
    /// <summary>
    /// Targets within 45 units always count as visible. Beyond that, a linecast from _raycastPoint
    /// to 5 units above the target's pivot treats any collider on that segment as blocking.
    /// </summary>
    void UpdateCanSeeOpponent()
    {
        if (currentTargetTankFar==null)
        {
            _canSeeOpponent = false;
            return;
        }
        Vector3 lineCheckPoint = currentTargetTankFar.position;
        if (Vector3.Distance(transform.position,currentTargetTankFar.position)<45)
        {
            _canSeeOpponent = true;
            return;
        }
        lineCheckPoint.y += 5;
        if (Physics.Linecast(_raycastPoint.position, lineCheckPoint))
        {
            _canSeeOpponent = false;
        }
        else
        {
            _canSeeOpponent = true;
        }
    }
    /// <summary>
    /// Uses this tank's own team list (any non-enemy uses the ally list) and returns true if any
    /// other live unit is within 11 units of FrontPoint. The distance check ignores direction, so
    /// units beside the front point also count.
    /// </summary>
    public bool  AreAlliesInFront()
    {
        //Get the whole list of the same team
        List<GameObject> list;
        if (!IsEnemy())
        {
            list = GameModel.AllyAllUnits;
        }
        else
        {
            list = GameModel.EnemyAllUnits;
        }
        foreach (GameObject unit in list)
        {
            if (unit != null && unit != this.gameObject)
            {
                if (Vector3.Distance(FrontPoint.position,unit.transform.position)<11)
                {
                    if (unit != null)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same test against the opposing team's list with a 25-unit radius; no self check is needed
    /// since this tank is never in that list.
    /// </summary>
    public bool EnemiesInFront()
    {
        List<GameObject> list;
        if (IsEnemy())
        {
            list = GameModel.AllyAllUnits;
        }
        else
        {
            list = GameModel.EnemyAllUnits;
        }

        foreach (GameObject unit in list)
        {
            if (unit != null)
            {
                if (Vector3.Distance(FrontPoint.position, unit.transform.position) < 25)
                {
                    return true;
                }
            }
        }

        return false;

    }
    /// <summary>
    /// Ramming damage applies only when a non-enemy tank touches an enemy unit. Below
    /// MinTroopsCountA player troops the damage dealt is multiplied by 2.5, and below
    /// MinTroopsCountB by 4.5 on top; below both, 60 becomes 675. Self damage is halved at each
    /// threshold, so 20 drops to 5.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        BaseCharacter unit = other.GetComponent<BaseCharacter>();

        if (unit != null)
        {
            if (unit.IsEnemy() && IsEnemy() == false)
            {
                float dmg = 60;
                if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
                {
                    dmg *= 2.5f;
                }
                if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
                {
                    dmg *= 4.5f;
                }
                float dmgSelf = 20;
                if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
                {
                    dmgSelf *= 0.5f;
                }
                if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
                {
                    dmgSelf *= 0.5f;
                }
                lives -= dmgSelf;
                unit.lives -= dmg;
                

            }
        }

    }
    public override void OnRecieveDamage()
    {
       
    }
    /// <summary>
    /// Only retargets the turret's aim; movement targets come from findCurrentOpponentTank.
    /// </summary>
    public override void SetNewOpponent(Transform opponentTransform)
    {
        if (TurretAI!=null)
        {
            TurretAI.target = opponentTransform;
        }
    }


}
