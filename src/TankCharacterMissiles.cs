/*
 * Runs the same delegate state machine as the gun truck, with several differences. Firing launches
 * a missile from one of several containers in turn, the agent heads straight for the far target
 * with no flank offset, and a unit created after the game has started attacks at once. Each
 * refresh the moving state picks a target, pauses behind crowding allies and either fires or
 * steers. On death the unit can leave a randomly chosen damaged state, which is registered as a
 * troop of its own side. Ramming here only hurts enemy-side units, and the damage grows as the
 * player's troops run low.
 */
using System;
using System.Collections.Generic;
using VacuumShaders;
using VacuumShaders.WireframeShader.Demos;
using scrollinguvs;
using UnityEngine;

public class TankCharacterMissiles : BaseCharacter
{
    /// <summary>
    /// The per-frame state that OnUpdate calls. OnStart always assigns it, either through the
    /// attack command or through StartActionIdle.
    /// </summary>
    private Action _action;
    public float AttackRadius = 30f;
    private Vector3 _startPosition = default(Vector3);
    private float _aiTimer = 0;
    /// <summary>
    /// Decision interval for the moving state. It starts at 0.444 and is rerolled between
    /// AIRefreshMin and AIRefreshMax when allies block the front.
    /// </summary>
    private float _aiRefresh = 0.444f;
    public Transform _raycastPoint = null;
    [SerializeField] public int AmmoMaxCount = 1;
    [SerializeField] public int AmmoCurrent = 1;
    private float _attackCooldownTimer = 0;
    private float _attackCooldownMax = 1f;
    public bool stopsWhenShoots = false;
    public Transform FiringPos = default(Transform);
    public ParticleSystem FiringParticles = null;
    public Rigidbody rigidbody;
    /// <summary>
    /// Agent speed from OnStart, restored once a blocked-front pause ends.
    /// </summary>
    private float _startSpeed = 1;
    public Transform FrontPoint;
    public Transform Turret;
    public GameObject DestoyedPrefab;
    /// <summary>
    /// Height from OnStart, reapplied every frame.
    /// </summary>
    private float _startY;
    public ParticleSystem DamageParticles = null;
    private ParticleSystem.EmissionModule _damageParticlesEmission;
    public float HealthForDamageParticles = 40;
    public AISmoothLookAT TurretAI;
    /// <summary>
    /// Gameobjects that my have scrolling uvs in them - drill bites, treads, missile launcher
    /// </summary>
    [SerializeField] private TankAllScrollingUVs _scrollingUVsAll = null;

    public float AIRefreshMin = 0.5f;
    public float AIRefreshMax = 3f;
    private float _shootCooldownTimerMax = 2f;
    [SerializeField] private GameObject _tankTreadA = null;
    [SerializeField] private GameObject _tankTreadB = null;
    /// <summary>
    /// Launchers used in rotation; _missileIndex names the next one and wraps to zero after the
    /// last.
    /// </summary>
    [SerializeField] private TankMissileContainer[] _missileContainers = null;
    private int _missileIndex = 0;

    /// <summary>
    /// When this array is non-empty, Death spawns one of these at random instead of DestoyedPrefab.
    /// Death reads its Length.
    /// </summary>
    [SerializeField] private GameObject[] _damagedStates = null;
    private float distance;

    #region BASE CHARACTER BEHAVIOUR IMPLEMENTATION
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

        if (currentTargetTankFar != null)
        {
        }
        // Lives must fall to zero or below, and deaths must be enabled in the game model.
        if (lives <= 0 && GameModel.CharactersCanDie)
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

        // One component toggles all scrolling parts, so a single call replaces the separate tread
        // and wheel switches.
        if (_scrollingUVsAll != null)
        {
            _scrollingUVsAll.SetUVsActive(false);
        }

        _startSpeed = agent.speed;
        _startY = transform.position.y;
        DamageParticles.gameObject.SetActive(false);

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

        // A unit spawned mid-game joins the attack immediately; otherwise it waits idle for the
        // attack command.
        if (GameModel.GameStarted)
        {
            RecieveCommandAttack();
        }
        else
        {
            StartActionIdle();
        }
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
        SetTreadTrails(true);
    }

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
    /// Relies on Unity's Vector3 equality, which allows only tiny differences, so only a unit that
    /// has not moved since SetStartPos dies.
    /// </summary>
    private void CheckStartPos()
    {
        if (_startPosition == transform.position)
        {
            Death();
        }
    }


    /// <summary>
    /// Does the same bookkeeping as Death, with no sound, wreck or effect.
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
        // Example: with three damaged states, integer Random.Range(0, 3) picks 0, 1 or 2. The
        // explosion appears at fxPos, 4 units above the unit.
        if (_damagedStates.Length > 0)
        {
            int index = UnityEngine.Random.Range(0, _damagedStates.Length);
            GameObject obj = Instantiate(_damagedStates[index], transform.position, transform.rotation);
            GameObject fx = GameFactory.CreateGameObject("Game/Explosion4L", fxPos, Quaternion.identity);

            // The damaged state is added as a troop of the same side, so the game model keeps
            // tracking it after the unit itself is destroyed.
            if (IsEnemy())
            {
                GameModel.AddEnemyTroop(obj.transform);
            }
            else
            {
                GameModel.AddPlayerTroop(obj.transform);
            }
        }
        else
        {
            GameObject obj = Instantiate(DestoyedPrefab, transform.position, transform.rotation);
            GameObject fx = GameFactory.CreateGameObject("Game/Explosion4L", fxPos, Quaternion.identity);
        }
        Destroy(gameObject);
    }




    public void StartActionMovingToOpponent()
    {
        if (agent != null)
        {
            // Dies rather than moving, because steering needs the agent to be on the navigation
            // mesh.
            if (!agent.isOnNavMesh)
            {
                StartActionIdle();
                Death();
                return;
            }

            agent.isStopped = false;
            if (_scrollingUVsAll != null)
            {
                _scrollingUVsAll.SetUVsActive(true);
            }
        }
        _action = ActionMovingToOpponent;
    }
    public void ActionMovingToOpponent()
    {
        _aiTimer += Time.deltaTime;
        _attackCooldownTimer += Time.deltaTime;

        // Works like the gun truck's loop: decisions happen only after _aiRefresh seconds, and the
        // agent keeps its last orders in between.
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
            // A blocked front sets the speed to zero and freezes the scrolling parts, but a shot
            // can still follow in this decision.
            if (alliesInFront == true)
            {
                agent.speed = 0;
                if (_scrollingUVsAll != null)
                {
                    _scrollingUVsAll.SetUVsActive(false);
                }
            }
            else
            {
                agent.speed = _startSpeed;
                if (_scrollingUVsAll != null)
                {
                    _scrollingUVsAll.SetUVsActive(true);
                }
            }


            _aiTimer = 0;
            if (currentTargetTankFar != null)
            {
                distance = Vector3.Distance( transform.position, currentTargetTankFar.transform.position);
            }
            else
            {
                distance = 150;
            }

            // Example: with a radius of 30, a target 25 away and more than one second since the
            // last shot, the unit launches. No target sets the distance to 150, and the unit keeps
            // its current destination.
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

                    // When blocked, the goal becomes a step of 10 along z from the unit's own
                    // position, and the next wait is rerolled.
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
                    // Starting the timer at 0.444 shortens the next wait. A rerolled refresh of 2
                    // s gives about 1.56 s until the next decision.
                    _aiTimer = 0.444f;
                    agent.SetDestination(newPos);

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
    /// Switches to the waiting state and fires the current container at the far target. The caller
    /// has just zeroed _aiTimer, so the wait counts from this moment.
    /// </summary>
    public void StartActionShooting()
    {
        _action = ActionShooting;


        AmmoCurrent--;
        _attackCooldownTimer = 0;

        // The wait is 1 plus a random value in 0..1, so launches come 1 to 2 seconds apart, much
        // faster than the gun truck.
        _shootCooldownTimerMax = 1 + UnityEngine.Random.value;
        _missileContainers[_missileIndex].LaunchMissileCommand(this.gameObject,currentTargetTankFar);
        _missileIndex++;
        // Example: with three containers the launches go 0, 1, 2, 0.
        if(_missileIndex > _missileContainers.Length - 1)
        {
            _missileIndex = 0;
        }
        // Here only the flag halts the unit; distance plays no part.
        if (stopsWhenShoots)
        {
            agent.isStopped = true;
            if (_scrollingUVsAll != null)
            {
                _scrollingUVsAll.SetUVsActive(false);
            }
        }
    }
    /// <summary>
    /// After the wait, hides the firing particles and resumes moving. The timer is then already
    /// past the refresh, so the next frame decides again.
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
    /// Checks the unit's own side's list for any other unit within 11 of FrontPoint, skipping
    /// destroyed entries.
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
    /// Checks the opposite side's list within 25 of FrontPoint.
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
    #endregion

    private void OnTriggerEnter(Collider other)
    {
        BaseCharacter otherTank = other.GetComponent<BaseCharacter>();
        // Only a non-enemy unit of this kind deals ramming damage, and only to an enemy-side unit.
        if (otherTank != null && otherTank.IsEnemy() != IsEnemy() && otherTank.IsEnemy())
        {
            // Example: with fewer troops than both thresholds, the enemy loses 60 × 2.5 × 4.5 =
            // 675 lives while this unit loses 3 × 0.5 × 0.5 = 0.75. With enough troops the losses
            // are 60 and 3.
            float damageToOther = 60;
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
                damageToOther *= 2.5f;

            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
                damageToOther *= 4.5f;
            float damageToMe = 3;
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
                damageToMe *= 0.5f;

            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
                damageToMe *= 0.5f;
            lives -= damageToMe;
            otherTank.lives -= damageToOther;
        }
    }

    public override void OnRecieveDamage()
    {
        // Smoke shows while lives are under the threshold, and the object is toggled only when
        // that state changes.
        bool active = lives < HealthForDamageParticles;
        if (active != DamageParticles.gameObject.activeSelf)
        {
            DamageParticles.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Turret AI to follow opponent
    /// </summary>
    /// <param name="opponentTransform"></param>
    public override void SetNewOpponent(Transform opponentTransform)
    {
        TurretAI.target = opponentTransform;
    }
}
