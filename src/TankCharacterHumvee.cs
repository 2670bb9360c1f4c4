/*
 * Drives one armoured unit through a small state machine held in a delegate. OnStart records the
 * nav agent's speed and ground height, subscribes to its side's attack command and parks the unit
 * idle. The attack command switches to the moving state, which on each refresh picks a target,
 * pauses when friendly units crowd its front, and either fires or steers the agent toward the
 * target plus a random sideways offset. Firing spawns a shot effect and waits five to six seconds
 * before moving again. OnUpdate runs the current state, kills the unit once lives drops to zero
 * and pins its height, while trigger contacts with the other side trade lives.
 */
using System;
using System.Collections.Generic;
using VacuumShaders;
using VacuumShaders.WireframeShader.Demos;
using scrollinguvs;
using UnityEngine;

public class TankCharacterHumvee : BaseCharacter
{
    /// <summary>
    /// The state OnUpdate calls every frame: ActionIdle, ActionMovingToOpponent or ActionShooting.
    /// OnStart sets it through StartActionIdle, and OnUpdate relies on it being assigned.
    /// </summary>
    private Action _action;
    public float AttackRadius = 30f;
    private Vector3 _startPosition = default(Vector3);
    private float _aiTimer = 0;
    /// <summary>
    /// Seconds between decisions in the moving state. It starts at 0.444 and is rerolled between
    /// AIRefreshMin and AIRefreshMax each time allies block the front.
    /// </summary>
    private float _aiRefresh = 0.444f;
    public Transform _raycastPoint = null;
    [SerializeField] public int AmmoMaxCount = 1;
    [SerializeField] public int AmmoCurrent = 1;
    /// <summary>
    /// Grows only while moving, and a shot needs it above _attackCooldownMax, so at least one
    /// second of driving separates shots.
    /// </summary>
    private float _attackCooldownTimer = 0;
    private float _attackCooldownMax = 1f;
    public bool stopsWhenShoots = false;
    public Transform FiringPos = default(Transform);
    public ParticleSystem FiringParticles = null;
    public Rigidbody rigidbody;
    /// <summary>
    /// Agent speed captured in OnStart and restored after a blocked-front pause has set the speed
    /// to zero.
    /// </summary>
    private float _startSpeed = 1;
    public Transform FrontPoint;
    public Transform Turret;
    public GameObject DestoyedPrefab;
    /// <summary>
    /// Height recorded at start and written back every frame, so the hull never drifts up or down.
    /// </summary>
    private float _startY;
    public ParticleSystem DamageParticles = null;
    private ParticleSystem.EmissionModule _damageParticlesEmission;
    public float HealthForDamageParticles = 40;
    public AISmoothLookAT TurretAI;
    /// <summary>
    /// Offset along z added to the agent's destination when a near target exists; NewFlank rerolls
    /// it.
    /// </summary>
    private Vector3 _flank = Vector3.zero;
    /// <summary>
    /// Distance to the far target from the last decision, or 150 when there is none.
    /// StartActionShooting reuses it to decide whether to halt.
    /// </summary>
    private float distance;

    public float AIRefreshMin = 0.5f;
    public float AIRefreshMax = 3f;
    private float _shootCooldownTimerMax = 2f;

    [SerializeField] private ScrollingUVs _scrollingUVsA = null;
    [SerializeField] private ScrollingUVs _scrollingUVsB = null;
    [SerializeField] private TankRotatingWheels _tankRotatingWheels = null;
    [SerializeField] private GameObject _tankTreadA = null;
    [SerializeField] private GameObject _tankTreadB = null;
    [SerializeField] private Animation _turretAnimator = null;
    [SerializeField] private string _turretAnimationName = "";

    /// <summary>
    /// Runs repeatedly from OnStart and leaves the offset at zero unless TurretAI is set. With no
    /// near target, or a near target that is a tank, it picks a whole number in -200..199, since
    /// the integer Random.Range excludes its maximum. A non-tank near target gets zero, so the unit
    /// drives straight at it.
    /// </summary>
    void NewFlank()
    {
        _flank = Vector3.zero;
        if (TurretAI != null)
        {
            if (currentTargetTankNear != null)
            {
                if (currentTargetTankNear.GetComponent<BaseCharacter>().IsTank)
                {
                    _flank = new Vector3(0, 0, UnityEngine.Random.Range(-200, 200));
                }
                else
                {
                    _flank = Vector3.zero;
                }
            }
            else
            {
                _flank = new Vector3(0, 0, UnityEngine.Random.Range(-200, 200));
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
        _action();

        // Zero lives or below kills, but only while the game model allows deaths.
        if (lives <= 0 && GameModel.CharactersCanDie)
        {
            Death();
        }

        transform.position = new Vector3(transform.position.x, _startY, transform.position.z);
    }
    public override void OnStart()
    {
        IsTank = true;
        // The interval is rolled once: integer Random.Range(5, 15) gives whole seconds from 5 to
        // 14, and the first call is immediate.
        InvokeRepeating("NewFlank", 0, UnityEngine.Random.Range(5, 15));
        SetTreadTrails(false);

        if (FiringParticles != null)
        {
            FiringParticles.gameObject.SetActive(false);
        }


        // A unit of the player's side joins this list, and both Death and DeathQuiet remove it
        // again.
        if (!IsEnemy())
            GameModel.PlayerTanks.Add(gameObject);

        if (_turretAnimator != null)
        {
           _turretAnimator.Stop();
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
        if (_tankRotatingWheels != null)
        {
            _tankRotatingWheels.enabled = false;
        }

        // Captured before any blocked-front pause can set the speed to zero.
        _startSpeed = agent.speed;
        _startY = transform.position.y;
        DamageParticles.gameObject.SetActive(false);

        // Only the attack command does anything here; the defense, idle and win handlers are
        // empty.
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

        // The unit stays idle until an attack command arrives.
        StartActionIdle();
    }

    /// <summary>
    /// Deletes a tank if there are too many
    /// </summary>
    void LateRemoveTank()
    {
        if (GameModel.EnemyTanks > 3)
        {
            GameModel.EnemyTanks--;
            DeathQuiet();
        }
    }

    private void RecieveCommandAttack()
    {
        StartActionMovingToOpponent();
        SetTreadTrails(  true);
    }

    /// <summary>
    /// The trails change only when both tread objects are assigned.
    /// </summary>
    private void SetTreadTrails(bool isActive)
    {
        if (_tankTreadA != null && _tankTreadB != null)
        {
            _tankTreadA.SetActive(isActive);
            _tankTreadB.SetActive(isActive);
        }
    }

    private void RecieveCommandDefense() { }
    private void RecieveCommandIdle() { }
    private void OnPlayerWin() { }

    private void SetStartPos()
    {
        _startPosition = transform.position;
    }
    /// <summary>
    /// Kills the unit if it sits where SetStartPos last recorded it, judged by Unity's Vector3
    /// equality, which allows only tiny differences.
    /// </summary>
    private void CheckStartPos()
    {
        if (_startPosition == transform.position)
        {
            Death();
        }
    }

    /// <summary>
    /// Does the same side-specific death registration and enemy kill count as Death, but plays no
    /// sound and spawns no wreck or effect.
    /// </summary>
    public void DeathQuiet()
    {
        Vector3 fxPos = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);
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
        Vector3 fxPos = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);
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

        // The wreck takes the unit's exact position and rotation.
        GameObject wreck = Instantiate(DestoyedPrefab, transform.position, transform.rotation);
        GameObject fx = GameFactory.CreateGameObject("Game/Explosion4", transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    public void StartActionMovingToOpponent()
    {
        if (agent != null)
        {
            // Dies instead of moving, because the agent cannot steer once it is off the navigation
            // mesh.
            if (!agent.isOnNavMesh)
            {
                Death();
                return;
            }

            agent.isStopped = false;
            if (_scrollingUVsA != null)
            {
                _scrollingUVsA.enabled = true;
            }
            if (_scrollingUVsB != null)
            {
                _scrollingUVsB.enabled = true;
            }
            if (_tankRotatingWheels != null)
            {
                _tankRotatingWheels.enabled = true;
            }
        }
        _action = ActionMovingToOpponent;
    }
    public void ActionMovingToOpponent()
    {
        _aiTimer += Time.deltaTime;
        _attackCooldownTimer += Time.deltaTime;

        // Decisions happen only once the timer passes _aiRefresh. Between decisions the agent
        // keeps its last destination and speed.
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
            // A crowded front stops the wheels and tread animations but still allows a shot in the
            // same decision.
            if (alliesInFront == true)
            {
                agent.speed = 0;
                if (_scrollingUVsA != null)
                {
                    _scrollingUVsA.enabled = false;
                }
                if (_scrollingUVsB != null)
                {
                    _scrollingUVsB.enabled = false;
                }
                if (_tankRotatingWheels != null)
                {
                    _tankRotatingWheels.enabled = false;
                }
            }
            else
            {
                agent.speed = _startSpeed;
                if (_scrollingUVsA != null)
                {
                    _scrollingUVsA.enabled = true;
                }
                if (_scrollingUVsB != null)
                {
                    _scrollingUVsB.enabled = true;
                }
                if (_tankRotatingWheels != null)
                {
                    _tankRotatingWheels.enabled = true;
                }
            }


            _aiTimer = 0;
            if (currentTargetTankFar != null)
            {
                distance = Vector3.Distance(transform.position, currentTargetTankFar.transform.position);
            }
            else
            {
                distance = 150;
            }
            // Example: with a radius of 30, a target 25 away and 1.2 s since the last shot, the
            // unit fires. A missing target leaves the distance at 150 and skips firing.
            if (currentTargetTankFar != null && distance < AttackRadius && _attackCooldownTimer > _attackCooldownMax)
            {
                StartActionShooting();
                _attackCooldownTimer = 0;
            }
            else
            {
                if (currentTargetTankFar != null)
                {
                    Vector3 newPos = currentTargetTankFar.position;

                    // When blocked, the fallback goal becomes a step of 10 along z to either side
                    // of the unit's own position, and the wait before the next decision is
                    // rerolled.
                    if (alliesInFront)
                    {
                        newPos = transform.position;
                        if (UnityEngine.Random.value > 0.5f)
                        {
                            newPos.z += 10;
                        }
                        else
                        {
                            newPos.z -= 10;
                        }
                        _aiRefresh = UnityEngine.Random.Range(AIRefreshMin, AIRefreshMax);
                    }
                    // Starting the timer at 0.444 shortens the next wait. With the default refresh
                    // of 0.444 the next decision comes on the following frame; with a rerolled
                    // refresh of 2 s it comes after about 1.56 s.
                    _aiTimer = 0.444f;
                    // A near target takes priority and ignores the side-step; only then is the
                    // flank offset added to a unit's own position.
                    if (currentTargetTankNear != null)
                    {
                        agent.SetDestination(currentTargetTankNear.transform.position + _flank);
                    }
                    else
                    {
                        agent.SetDestination(newPos + _flank);
                    }

                    transform.position = new Vector3(transform.position.x, _startY, transform.position.z);
                }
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
    /// Switches to the waiting state and spawns the shot effect at the far target's position, told
    /// which side fired. The caller has just zeroed _aiTimer, so the wait is measured from this
    /// moment.
    /// </summary>
    public void StartActionShooting()
    {
        _action = ActionShooting;
        if (FiringParticles != null)
        {
            FiringParticles.gameObject.SetActive(true);
            FiringParticles.Play();
        }

        if (_turretAnimator != null)
        {
            _turretAnimator.Play();
        }
        AmmoCurrent--;
        _attackCooldownTimer = 0;

        // The wait is 5 plus a random value in 0..1, so shots are 5 to 6 seconds apart.
        _shootCooldownTimerMax = 1 + UnityEngine.Random.value + 4;

        GameObject fx = GameFactory.CreateGameObject("Game/ShootStreak",currentTargetTankFar.position, transform.rotation);
        fx.GetComponent<GrenadeGroup>().SetisEnemy(IsEnemy());
        // Halts when configured to, or when the last measured distance is under half the radius
        // truncated to an integer; with a radius of 30 that is anything nearer than 15.
        if (stopsWhenShoots || distance < (int)(AttackRadius * 0.5f))
        {
            agent.isStopped = true;
            if (_scrollingUVsA != null)
            {
                _scrollingUVsA.enabled = false;
            }
            if (_scrollingUVsB != null)
            {
                _scrollingUVsB.enabled = false;
            }
            if (_tankRotatingWheels != null)
            {
                _tankRotatingWheels.enabled = false;
            }
        }
    }
    /// <summary>
    /// Once the wait passes, hides the firing particles and goes back to moving, which restarts the
    /// agent. _aiTimer is then already above the refresh, so the next frame makes a fresh decision.
    /// </summary>
    public void ActionShooting()
    {
        _aiTimer += Time.deltaTime;
        if (_aiTimer > _shootCooldownTimerMax)
        {
            if (FiringParticles != null)
            {
                FiringParticles.gameObject.SetActive(false);
            }
            StartActionMovingToOpponent();
        }
    }

    private bool _canSeeOpponent = false;
    /// <summary>
    /// No target means not visible, and a target within 7 units is always visible. Otherwise any
    /// collider on the line from _raycastPoint to a point 5 above the target blocks the view.
    /// </summary>
    void UpdateCanSeeOpponent()
    {
        if (currentTargetTankFar == null)
        {
            _canSeeOpponent = false;
            return;
        }

        Vector3 towards = currentTargetTankFar.position;

        if (Vector3.Distance(transform.position, currentTargetTankFar.position) < 7)
        {
            _canSeeOpponent = true;
            return;
        }

        towards.y = towards.y + 5;
        if (Physics.Linecast(_raycastPoint.position, towards))
        {
            _canSeeOpponent = false;
            return;
        }

        _canSeeOpponent = true;
    }

    /// <summary>
    /// Checks the unit's own side, meaning AllyAllUnits for non-enemies, and reports any other unit
    /// within 11 of FrontPoint. Destroyed entries compare equal to null and are skipped.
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
        foreach (GameObject go in listToCheck)
        {
            if (go != null)
            {
                if (go != gameObject)
                {
                    if (Vector3.Distance(FrontPoint.position, go.transform.position) < 11)
                    {
                        if (go != null)
                            return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Checks the opposite side's list at a wider radius of 25. The unit's own object cannot appear
    /// in that list, so no self check is made.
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
        foreach (GameObject go in listToCheck)
        {
            if (go != null)
            {
                if (Vector3.Distance(FrontPoint.position, go.transform.position) < 25)
                {
                    if (go != null)
                        return true;
                }
            }
        }

        return false;
    }


    private void OnTriggerEnter(Collider other)
    {
        BaseCharacter otherTank = other.GetComponent<BaseCharacter>();
        // Only contact between opposite sides counts. The enemy side keeps a multiplier of 1.
        if (otherTank != null && otherTank.IsEnemy() != IsEnemy())
        {
            float impactMult = 1;

            if (IsEnemy())
            {
            }
            else
            {

                // Fewer than three tanks in PlayerTanks, the player side's, makes it immune to
                // ramming.
                if (GameModel.PlayerTanks.Count < 3)
                    impactMult *= 0;

                if (GameModel.PlayerTroops.Count < 5)
                    impactMult *= 0.5f;

                if (GameModel.PlayerTroops.Count > 7)
                    impactMult *= 1.5f;
            }
            // Damage scales with the other unit's current lives, read before it loses a flat 100.
            // Example: other lives 80, a player side with four tanks and eight troops (multiplier
            // 1.5) and a random 0.4 give 48.
            lives -= otherTank.lives * impactMult * UnityEngine.Random.value;
            otherTank.lives -= 100;

        }
    }

    public override void OnRecieveDamage()
    {
        // Smoke shows while lives are below HealthForDamageParticles, and the object is toggled
        // only when that state changes.
        bool active = lives < HealthForDamageParticles;
        if (active != DamageParticles.gameObject.activeSelf)
        {
            DamageParticles.gameObject.SetActive(active);
        }
    }

    public override void SetNewOpponent(Transform opponentTransform)
    {
        // Only the turret aim follows the new opponent; movement targets come from
        // findCurrentOpponentTank.
        if (TurretAI != null)
        {
            TurretAI.target = opponentTransform;
        }
    }
}
