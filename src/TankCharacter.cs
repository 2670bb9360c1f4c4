/*
 * Drives a tank unit through a per-frame state machine. OnUpdate runs whichever of idle,
 * moving-to-opponent or shooting is stored in _action, applies death, and pins the height. OnStart
 * subscribes to its side's GameModel command events, which OnDisableBaseCharacter removes again,
 * then either starts moving or idles. While moving, a timer-throttled step stops behind nearby
 * allies or drives on, and either fires at the far target or steers the NavMeshAgent toward it,
 * offset by a flank that is rerolled periodically. Death and DeathQuiet report the loss to
 * GameModel; Death also leaves a wreck prefab and an explosion.
 */
using scrollinguvs;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TankCharacter : BaseCharacter
{

   
        public float AttackRadius = 30;

    /// <summary>
    /// OnUpdate calls this with no null check, so it must be assigned before the first update. Both
    /// branches at the end of OnStart assign it.
    /// </summary>
    System.Action _action;
    Vector3 _startPosition;
    /// <summary>
    /// Seconds between AI steps in ActionMovingToOpponent. It is rerolled between AIRefreshMin and
    /// AIRefreshMax whenever allies block the way.
    /// </summary>
    float _aiRefresh = 0.444f;
    /// <summary>
    /// Shared by the moving and shooting states: the AI step resets it, and ActionShooting counts
    /// it up against _shootCooldownTimerMax.
    /// </summary>
    float _aiTimer;
    
    public Transform _raycastPoint;
    /// <summary>
    /// Grows every moving frame. A shot needs it above _attackCooldownMax (1 s), and
    /// StartActionShooting resets it.
    /// </summary>
    float _attackCooldownTimer;

    public bool stopsWhenShoots;

    [SerializeField]
    public int AmmoMaxCount=1,AmmoCurrent=1;

    /// <summary>
    /// Spawned at the target's position on every shot, with its Grenade told which side fired and
    /// exploded at once.
    /// </summary>
    [SerializeField] string _explosionGrenadePath = "Game/GrenadeExplosive2";
 

    float _attackCooldownMax = 1f;

    [SerializeField]
    private TankAllScrollingUVs _scrollingUVsAll;
    [SerializeField]
    private GameObject _tankTreadA;
    [SerializeField]
    private GameObject _tankTreadB;
    [SerializeField]
    private TankRotatingWheels _rotatingWheels;

    /// <summary>
    /// / Damage Assets
    /// </summary>
    ///
    
    public Transform FiringPos;
    public ParticleSystem FiringParticles;
    public Rigidbody rigidbody;
    public Transform FrontPoint;
    public  Transform Turret;
    public GameObject DestoyedPrefab;
    /// <summary>
    /// When non-empty, Death picks one of these at random half the time and registers the wreck as
    /// a troop of this tank's side.
    /// </summary>
    [SerializeField] GameObject[] _damagedStates;
    /// <summary>
    /// Fallback wreck list for Death, used when no damaged state is picked. These wrecks are not
    /// registered as troops.
    /// </summary>
    [SerializeField] GameObject[] _destroyedStates;
    /// <summary>
    /// OnRecieveDamage shows DamageParticles while lives is below this value.
    /// </summary>
    public float HealthForDamageParticles = 40;
    /// <summary>
    /// Captured in OnStart. OnUpdate and the move step force the y position back to it, so the tank
    /// never changes height.
    /// </summary>
    float _startY;
    public ParticleSystem DamageParticles;
    ParticleSystem.EmissionModule _damageParticlesEmission;

    public AISmoothLookAT TurretAI;

    /// <summary>
    /// The agent's configured speed, saved in OnStart so the move step can restore it after zeroing
    /// speed behind allies.
    /// </summary>
    float _startSpeed = 1f;

    public float AIRefreshMin = 0.5f;
    public float AIRefreshMax = 3f;


    public float DamageMultiplier = 1f;


    /// <summary>
    /// Set by NewFlank when allies were already ahead. While it is true, the move step keeps
    /// driving instead of halting behind them.
    /// </summary>
    bool _largeFlank;
    /// <summary>
    /// Distance to the far target, or 150 when there is none. StartActionShooting reads it to
    /// decide whether to halt.
    /// </summary>
    float distance;
    bool _canSeeOpponent;
    Vector3 _flank = Vector3.zero;

    /// <summary>
    /// Invoked repeatedly from OnStart. With a TurretAI, it picks an integer z offset from -200 to
    /// 199, added to every destination. The offset stays zero when the near target is not a tank.
    /// Without a TurretAI the offset is always zero.
    /// </summary>
    void NewFlank()
    {
        _flank = Vector3.zero;
        _largeFlank = false;

        if (TurretAI != null)
        {


            if (currentTargetTankNear != null)
            {
                if (currentTargetTankNear.GetComponent<BaseCharacter>().IsTank)
                {
                    _flank = new Vector3(0, 0, Random.Range(-200, 200));
                    if (AreAlliesInFront())
                    {
                        _largeFlank = true;
                    }
                }
                else
                {
                    _flank = Vector3.zero;
                }
            }
            else
            {
                _flank = new Vector3(0, 0, Random.Range(-200, 200));
                if (AreAlliesInFront())
                {
                    _largeFlank = true;
                }
            }
        }
    }

    public override void OnEnableBaseCharacter()
    {
       
    }

    /// <summary>
    /// Removes exactly the handlers OnStart added for the same side, so destroyed tanks are not
    /// left referenced by the static events.
    /// </summary>
    public override void OnDisableBaseCharacter()
    {
        if (IsEnemy()) {
            GameModel.OnOpponentAttackStart -= RecieveCommandAttack;
            GameModel.OnOpponentDefenseStart -= RecieveCommandDefense;
            GameModel.OnOpponentIdleStart -= RecieveCommandIdle;
        }
        else {
            GameModel.OnPlayerAttackStart -= RecieveCommandAttack;
            GameModel.OnPlayerDefenseStart -= RecieveCommandDefense;
            GameModel.OnPlayerIdleStart -= RecieveCommandIdle;
            GameModel.OnPlayerWin -= OnPlayerWin;
        }
    }

    public override void OnUpdate()
    {
        _action();
        // Death destroys the game object, so lives at or below zero ends the tank on the same
        // frame the state ran.
        if (lives<=0) Death();
        transform.position = new Vector3(transform.position.x, _startY, transform.position.z);
    }

    public override void OnStart()
    {

        IsTank = true;

        // Calls NewFlank by name, first at once and then at an interval of 5 to 14 whole seconds,
        // chosen once per tank.
        InvokeRepeating("NewFlank", 0, Random.Range(5, 15));

        if (FiringParticles != null)
        {
            FiringParticles.gameObject.SetActive(false);
        }
   
        

        SetTreadTrails(false);

        if (!IsEnemy())
            GameModel.PlayerTanks.Add(this.gameObject);

        this.gameObject.AddComponent<RemoveNearbyFormationButtons>();
        Debug.Log(" TANK ONSTART ");
        if(_scrollingUVsAll!=null)
        {
            _scrollingUVsAll.SetUVsActive(false);
        
        }

        // Read before any state changes the speed, so it holds the agent's original value.
        _startSpeed = agent.speed;
        _startY = transform.position.y;
        // DamageParticles must be assigned; OnRecieveDamage relies on it as well.
        DamageParticles.gameObject.SetActive(false);
        if (IsEnemy()) {
            GameModel.OnOpponentAttackStart += RecieveCommandAttack;
            GameModel.OnOpponentDefenseStart += RecieveCommandDefense;
            GameModel.OnOpponentIdleStart += RecieveCommandIdle;
        }
        else {
            GameModel.OnPlayerAttackStart += RecieveCommandAttack;
            GameModel.OnPlayerDefenseStart += RecieveCommandDefense;
            GameModel.OnPlayerIdleStart += RecieveCommandIdle;
            GameModel.OnPlayerWin += OnPlayerWin;
        }

        // A tank spawned after the game began joins the attack immediately instead of waiting for
        // a command event.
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
    /// Removes this enemy tank without effects only while the count is above 3. For example, 5
    /// becomes 4 and this tank is destroyed, while at 3 nothing happens.
    /// </summary>
    void LateRemoveTank() {
        if (GameModel.EnemyTanks > 3) {
            GameModel.EnemyTanks--;
            DeathQuiet();
        } 
      
    }

    void RecieveCommandAttack()
    {
        StartActionMovingToOpponent();
        SetTreadTrails(true);
    }
    /// <summary>
    /// Both treads must be assigned; if either is missing, neither is toggled.
    /// </summary>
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

    /// <summary>
    /// Unity's Vector3 equality allows only a tiny tolerance, so only a tank that has essentially
    /// not moved since SetStartPos dies here.
    /// </summary>
    void CheckStartPos()
    {
        if (_startPosition == transform.position) Death();
    }

    /// <summary>
    /// Does the same side bookkeeping as Death but with no sound, explosion or wreck.
    /// </summary>
    public void DeathQuiet()
    {

        

        // List.Remove simply returns false for tanks that were never added, such as enemies.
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
        GameModel.PlayerTanks.Remove(gameObject);
        // The explosion spawns 4 units above the tank's base.
        Vector3 explosionpos = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);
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

        // Random.value above 0.5 gives roughly even odds between a damaged state and the later
        // fallbacks.
        if (_damagedStates.Length > 0 && Random.value > 0.5f)
        {
            int r = Random.Range(0, _damagedStates.Length);
            GameObject go = Instantiate(_damagedStates[r], transform.position, transform.rotation);
   
            GameObject explosion = GameFactory.CreateGameObject("Game/Explosion4L", explosionpos, Quaternion.identity);
            if (IsEnemy())
            {
                GameModel.AddEnemyTroop(go.transform);
            }
            else
            {
                GameModel.AddPlayerTroop(go.transform);
            }
        }
        else if (_destroyedStates.Length > 0 )
        {
            int r = Random.Range(0, _destroyedStates.Length);
            GameObject go = Instantiate(_destroyedStates[r], transform.position, transform.rotation);

            GameObject explosion = GameFactory.CreateGameObject("Game/Explosion4L", explosionpos, Quaternion.identity);
        }
        else
        {
            GameObject go = Instantiate(DestoyedPrefab, transform.position, transform.rotation);

            GameObject explosion = GameFactory.CreateGameObject("Game/Explosion4L", explosionpos, Quaternion.identity);
        }



        Destroy(gameObject);
    }

    /// <summary>
    /// If the agent is off the NavMesh, the tank is switched to idle before Death and returns. This
    /// leaves a harmless action in place until the deferred Destroy takes effect.
    /// </summary>
    public void StartActionMovingToOpponent()
    {
        if (agent != null)
        {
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
            if (_rotatingWheels != null)
            {
                _rotatingWheels.enabled = true;
            }
        }
        _action = ActionMovingToOpponent;


    }


    /// <summary>
    /// Counts both timers every frame, but does the target, ally and destination work only when
    /// _aiTimer passes _aiRefresh.
    /// </summary>
    public void ActionMovingToOpponent()
    {

        _aiTimer += Time.deltaTime;

        _attackCooldownTimer += Time.deltaTime;
        if (_aiTimer > _aiRefresh) {
            UpdateCanSeeOpponent();
            if (!agent.isOnNavMesh)
            {
                Death();
                return;
            }
            findCurrentOpponentTank();
            bool alliesInFront = AreAlliesInFront();

            // Zeroing speed halts the tank but keeps its current path, so restoring _startSpeed
            // resumes it.
            if (alliesInFront && !_largeFlank)
            {
                agent.speed = 0;
                if (_scrollingUVsAll != null)
                {
                    _scrollingUVsAll.SetUVsActive(false);
                }
                if (_rotatingWheels != null)
                {
                    _rotatingWheels.enabled = false;
                }
            }

        
            else
            {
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
            _aiTimer = 0;
        if (currentTargetTankFar != null)
        {
            distance = Vector3.Distance(transform.position, currentTargetTankFar.transform.position);
        }
        else
        {
            distance = 150f;
        }

    


        

        // With the default AttackRadius of 30 and a 1.2 s cooldown, a target 25 units away is
        // fired at. At 35 units the tank keeps moving.
        if (currentTargetTankFar != null && distance < AttackRadius && _attackCooldownTimer > _attackCooldownMax )
            {
                StartActionShooting();

                _attackCooldownTimer = 0;
            }
            else if (currentTargetTankFar != null)
            {

               
               
                Vector3 destination = currentTargetTankFar.position;

                // Instead of heading for the target, the tank side-steps 10 units along z from
                // where it stands, in a random direction, and waits a random interval before the
                // next step.
                if (alliesInFront) 
                {
                    destination = transform.position;
                    if (Random.value > 0.5f)
                    {
                        destination.z += 10f;
                    }
                    else
                    {
                        destination.z -= 10f;
                    }

                    _aiRefresh = Random.Range(AIRefreshMin, AIRefreshMax);
                }
                // Starting at 0.444 rather than 0 shortens the next wait. At the initial
                // _aiRefresh of 0.444 the step runs again next frame; after a reroll to 2.0 it
                // runs after about 1.556 s.
                _aiTimer = 0.444f;

                // A near target overrides the computed destination, including the side-step. The
                // flank offset is added in both cases.
                if (currentTargetTankNear != null)
                {
                    agent.SetDestination(currentTargetTankNear.transform.position + _flank);
                }
                else
                {
                    agent.SetDestination(destination + _flank);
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

    float _shootCooldownTimerMax = 2f;
    /// <summary>
    /// Only called from the branch that has checked currentTargetTankFar, which the spawn position
    /// needs.
    /// </summary>
    public void StartActionShooting()
    {
        _action = ActionShooting;
        if (FiringParticles != null)
        {
            FiringParticles.gameObject.SetActive(true);

            FiringParticles.Play();
        }

        AmmoCurrent -= 1;
        _attackCooldownTimer = 0;

        // Always gives 5 to 6 seconds, because Random.value lies between 0 and 1.
        _shootCooldownTimerMax = 1f + Random.value + 4f;

        GameObject go = GameFactory.CreateGameObject(_explosionGrenadePath, currentTargetTankFar.position, Quaternion.identity);
        go.GetComponent<Grenade>().IsEnemy = IsEnemy();
        go.GetComponent<Grenade>().ExplodeL();

        // Half the radius is truncated to an int. For example, an AttackRadius of 25 gives 12, so
        // the tank halts for targets closer than 12.
        if (stopsWhenShoots || distance < (int)(AttackRadius * 0.5f))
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


    /// <summary>
    /// The AI step reset _aiTimer just before the shot, so the tank stays here for 5 to 6 s. On
    /// return, _aiTimer is still above _aiRefresh, so the next moving frame runs an AI step at
    /// once.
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

    /// <summary>
    /// A target within 7 units counts as visible. Otherwise, any collider on the line from
    /// _raycastPoint to a point 5 units above the target counts as blocking.
    /// </summary>
    private void UpdateCanSeeOpponent()
    {
        if (currentTargetTankFar == null)
        {
            _canSeeOpponent = false;
            return;

        }

        Vector3 p = currentTargetTankFar.position;

        if (Vector3.Distance(transform.position, currentTargetTankFar.position) < 7f)
            _canSeeOpponent = true;
        else
        {
            p.y += 5;
            if (Physics.Linecast( _raycastPoint.position,    p)) //obstruction!!
            {
                _canSeeOpponent = false;
            }
            else
            {
                _canSeeOpponent = true;
            }
        }
    }

   

    /// <summary>
    /// Checks units on the tank's own side, skipping itself. It returns true at the first one
    /// within 11 units of FrontPoint and false for an empty list.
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
        foreach (GameObject g in listToCheck)
        {
            if (g != null && g != this.gameObject)
            {
               
                if (Vector3.Distance(FrontPoint.position, g.transform.position) < 11f)
                {
                    if (g != null)
                        return true;
                }
            }

        }
        return false;
    }

    /// <summary>
    /// Same scan over the opposing side's list with a 25-unit radius. Unlike AreAlliesInFront, no
    /// unit is skipped.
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
        foreach (GameObject g in listToCheck)
        {
            if (g != null)
            {
                if (Vector3.Distance(FrontPoint.position, g.transform.position) < 25f)
                {
                    if (g != null)
                        return true;
                }
            }

        }
        return false;
    }
    /// <summary>
    /// Ramming applies only when this tank is non-enemy and the other character is an enemy. With
    /// few player troops, damage dealt rises and damage taken falls. If the troop count is below
    /// both thresholds, the enemy takes 60 × 2.5 × 4.5 = 675 and this tank takes 20 × 0.5 × 0.5 =
    /// 5.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
      BaseCharacter bc=  other.GetComponent<BaseCharacter>();
        if (bc!=null) 
        {
            if (bc.IsEnemy() && IsEnemy() == false)
            {
                float damageToOther = 60;
                if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
                {
                    damageToOther *= 2.5f;

                }
                if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
                {
                    damageToOther *= 4.5f;

                }

    

                float damageToMe = 20;
                if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
                {
                    damageToMe *= .5f;

                }
                if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
                {
                    damageToMe *= .5f;

                }
                lives -= damageToMe;
               


                bc.lives -= damageToOther;
            }

        }

    }

    /// <summary>
    /// Calls SetActive only when the wanted state differs from the current one. With the default
    /// threshold, smoke shows below 40 lives.
    /// </summary>
    public override void OnRecieveDamage()
    {
        bool isActive = lives < HealthForDamageParticles;
        if (isActive != DamageParticles.gameObject.activeSelf)
            DamageParticles.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// The opponent only aims the turret here. TurretAI must be assigned.
    /// </summary>
    public override void SetNewOpponent(Transform opponentTransform)
    {
        TurretAI.target = opponentTransform;
    }
}
