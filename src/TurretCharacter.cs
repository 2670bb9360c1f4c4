/*
 * Drives a stationary gun unit through a small state machine. OnUpdate calls whichever delegate is
 * in _action. That delegate starts as idle, switches to the targeting loop when this side's attack
 * event fires, then alternates between targeting and shooting. On each AI tick the loop picks the
 * current opponent and checks line of sight with a linecast. When range, cooldown and sight allow,
 * it spawns an exploding grenade at the target. IsEnemy and IsAlly choose the events to subscribe
 * to, the unit lists to scan and how the death is registered.
 */
using System;
using UnityEngine;
using scrollinguvs;
using System.Collections.Generic;



public class TurretCharacter : BaseCharacter
{

    public float minAttackDistance;

    /// <summary>
    /// Per-frame behaviour. OnStart sets it through StartActionIdle, and it must be set before the
    /// first OnUpdate calls it.
    /// </summary>
    System.Action _action;
    /// <summary>
    /// Stays Vector3.zero until SetStartPos runs. Once set, OnUpdate snaps the unit back to it
    /// every frame.
    /// </summary>
    Vector3 _startPosition;
    public float AttackRadius = 30;

    /// <summary>
    /// Accumulates frame time and runs a targeting pass when it exceeds _aiRefresh. The shooting
    /// phase reuses the same timer against _shootCooldownTimerMax.
    /// </summary>
    float _aiTimer;
    float _aiRefresh = 0.444f;
    public Transform _raycastPoint;
    /// <summary>
    /// Only advances inside ActionMovingToOpponent, and must exceed _attackCooldownMax before
    /// another shot.
    /// </summary>
    float _attackCooldownTimer;

    [UnityEngine.SerializeField]
    public int AmmoMaxCount = 1;
    [UnityEngine.SerializeField]
    public int AmmoCurrent = 1;
    float _attackCooldownMax = 1;
    public bool stopsWhenShoots;
    public Transform FiringPos;
    public ParticleSystem FiringParticles;
    public Rigidbody rigidbody;
    public Transform FrontPoint;
    public Transform Turret;
    public GameObject DestoyedPrefab;

    /// <summary>
    /// Ground height captured in OnStart. Each targeting pass forces the y coordinate back to it.
    /// </summary>
    float _startY;
    public ParticleSystem DamageParticles;
    ParticleSystem.EmissionModule _damageParticlesEmission;
    public AISmoothLookAT TurretAI;
    float _startSpeed = 1;
    float distance;

    public float HealthForDamageParticles = 40;

    public float AIRefreshMin = 0.5f;
    public float AIRefreshMax = 3.0f;

    [SerializeField]
    ScrollingUVs _scrollingUVs;

    [SerializeField]
    TankRotatingWheels _tankRotatingWheels;

    [SerializeField]
    TurretGattlingRotate _rotateTransformLocal;

    
    float _shootCooldownTimerMax = 2;
    bool _canSeeOpponent;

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
     
        // Runs the current phase first, so the snap below overrides any position change the phase
        // makes this frame.
        _action();

        if (_startPosition != Vector3.zero)
        {
            transform.position = _startPosition;
        }

        // Death triggers at zero lives or below.
        if(lives <= 0)
        {
            Death();
        }
    }



    public override void OnStart()
    {
        IsTank = true;
        SetTreadTrails(false);

        if (_rotateTransformLocal != null)
        {
            _rotateTransformLocal.enabled = false;
        }

        gameObject.AddComponent<RemoveNearbyFormationButtons>();

        if (_scrollingUVs != null)
        {
            _scrollingUVs.enabled = false;
        }

        if (_tankRotatingWheels != null)
        {
            _tankRotatingWheels.enabled = false;
        }

        _startY = transform.position.y;
        // Smoke starts hidden. OnRecieveDamage turns it on once lives drop under
        // HealthForDamageParticles.
        DamageParticles.gameObject.SetActive(false);


        // Subscribes only to this unit's own side's command events, so the other side's attack
        // order doesn't start it.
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
        

        // Enemy and ally units record their placement after 0.3 s and run LateRemoveTank after a
        // random delay of up to 1 s.
        if (IsEnemy() || IsAlly())
        {
            Invoke("SetStartPos", 0.3f);
            Invoke("LateRemoveTank", UnityEngine.Random.value);
        }

        StartActionIdle();

    }



    /// <summary>
    /// Turns the unit to -90 degrees yaw. If it stands right of x = -400, it decrements
    /// GameModel.EnemyTanks (for an enemy unit only) and removes the unit without effects; units
    /// at or left of that line stay.
    /// </summary>
    void LateRemoveTank()
    {
        transform.eulerAngles = new Vector3(0, -90, 0);

        if (transform.position.x > -400)
        {
            if (IsEnemy())
            {
                GameModel.EnemyTanks--;
            }
            DeathQuiet();
        }
    }


    private void RecieveCommandAttack()
    {

        StartActionMovingToOpponent();
        SetTreadTrails(true);
    }


    void SetTreadTrails(bool isActive)
    {
    }

    private void RecieveCommandDefense()
    {
    }

    private void RecieveCommandIdle()
    {
    }

    private void OnPlayerWin()
    {

    }



    void SetStartPos()
    {
        _startPosition = transform.position;
    }


    void CheckStartPos()
    {
        if(_startPosition == transform.position)
        {
            Death();
        }
    }

    /// <summary>
    /// Registers the death with GameModel by side and destroys the object, with no sound, wreck or
    /// explosion.
    /// </summary>
    public void DeathQuiet()
    {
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

        GameObject.Destroy(gameObject);
    }
    
    /// <summary>
    /// Same registration as DeathQuiet, plus a splat sound, the wreck prefab at the unit's pose and
    /// an explosion 4 units above it.
    /// </summary>
    public void Death()
    {
        Vector3 particlePos = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);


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

        GameObject tank = GameObject.Instantiate(DestoyedPrefab, transform.position, transform.rotation);
        GameObject particles = GameFactory.CreateGameObject("Game/Explosion4L", particlePos, Quaternion.identity);

        GameObject.Destroy(gameObject);
    }



    public void StartActionMovingToOpponent()
    {
        _action = ActionMovingToOpponent;

    }


    /// <summary>
    /// The AI work runs at most once per _aiRefresh seconds, while the attack cooldown keeps
    /// counting every frame.
    /// </summary>
    public void ActionMovingToOpponent()
    {
        _aiTimer += Time.deltaTime;
        _attackCooldownTimer += Time.deltaTime;


        if (_aiTimer > _aiRefresh)
        {
            findCurrentOpponent();
            UpdateCanSeeOpponent();
            
            bool isFriendBlocking = AreAlliesInFront();

            // Reset before a possible shot, so the shooting phase, which reads the same timer,
            // counts from zero.
            _aiTimer = 0;

            if (currentTarget != null)
            {
                distance = Vector3.Distance(transform.position, currentTarget.transform.position);
            }
            else
            {
                // Without a target the distance becomes 150; the shot condition also requires a
                // target.
                distance = 150;
            }

          

            // Fires only when the target is farther than 15 and closer than AttackRadius, more
            // than _attackCooldownMax seconds have passed and the view is clear. For example, at
            // distance 20 with the default radius of 30 and 1.2 s since the last shot, it fires.
            if (currentTarget != null && distance < AttackRadius && distance > 15 && _attackCooldownTimer > _attackCooldownMax && _canSeeOpponent)
            {
                    StartActionShooting();
                    _attackCooldownTimer = 0;
            }
            else if (currentTarget != null)
            {
                Vector3 destination = currentTarget.position;

                // With a friend close ahead, a random 10-unit sideways offset on z is chosen. The
                // next tick is then delayed by a random interval between AIRefreshMin and
                // AIRefreshMax.
                if (isFriendBlocking)
                {
                    destination = transform.position;

                    if(UnityEngine.Random.value > 0.5f)
                    {
                        destination.z += 10;
                    }
                    else
                    {
                        destination.z -= 10;
                    }
             
                    _aiRefresh = UnityEngine.Random.Range(AIRefreshMin, AIRefreshMax);
                }
                else if (distance < 16)
                {
                    destination = currentTarget.position - transform.position;
                   
                    _aiRefresh = UnityEngine.Random.Range(AIRefreshMin, AIRefreshMax);
                }
                else if (EnemiesInFront())
                {
                    // Opponents within 25 units of the front point: a point 10 along x at z = 40
                    // is chosen.
                    destination = transform.position;
                    destination.x += 10;
                    destination.z = 40;

                    _aiRefresh = UnityEngine.Random.Range(AIRefreshMin, AIRefreshMax);
                }
                else
                {
                    // While _aiRefresh still holds its default of 0.444, the next frame's time
                    // pushes the timer past it, so the checks repeat at once.
                    _aiTimer = 0.444f;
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
        return;
    }


    /// <summary>
    /// Plays the muzzle particles and spends one ammo. Rolls a phase length of 5 to 6 s (1 + 4 + a
    /// random value in [0,1]). Spawns a grenade at the target that explodes immediately with this
    /// unit's side. Needs a non-null currentTarget, which the caller checks.
    /// </summary>
    public void StartActionShooting()
    {
        _action = ActionShooting;
        FiringParticles.gameObject.SetActive(true);
        FiringParticles.Play();

        AmmoCurrent--;

        _attackCooldownTimer = 0;
        _shootCooldownTimerMax = 1f + UnityEngine.Random.value + 4;

        GameObject shootObj = GameFactory.CreateGameObject("Game/GrenadeExplosive2Electric", currentTarget.transform.position, Quaternion.identity);
        shootObj.GetComponent<Grenade>().IsEnemy = IsEnemy();       
        shootObj.GetComponent<Grenade>().ExplodeL();

        if(_rotateTransformLocal != null)
        {
            _rotateTransformLocal.enabled = true;
        }

    }


    /// <summary>
    /// Waits out the rolled phase on _aiTimer, then stops the rotation and muzzle particles and
    /// returns to targeting. The attack cooldown doesn't advance during this phase.
    /// </summary>
    public void ActionShooting()
    {
        _aiTimer += Time.deltaTime;

        if (_aiTimer > _shootCooldownTimerMax)
        {
            if (_rotateTransformLocal != null)
            {
                _rotateTransformLocal.enabled = false;
            }

            FiringParticles.gameObject.SetActive(false);

            StartActionMovingToOpponent();
        }

    }


    /// <summary>
    /// False with no target and true within 7 units. Otherwise true only when nothing lies on the
    /// line from _raycastPoint to a point 5 units above the target.
    /// </summary>
    void UpdateCanSeeOpponent()
    {
        if (currentTarget == null)
        {
            _canSeeOpponent = false;
            return;
        }

        Vector3 target = currentTarget.position;
        int distance = (int)Vector3.Distance(transform.position, currentTarget.position);

        if (distance < 7)
        {
            _canSeeOpponent = true;
            return;
        }

        target.y = target.y + 5;
       

        if (Physics.Linecast(_raycastPoint.position, target))
        {
            _canSeeOpponent = false;
        }
        else
        {
            _canSeeOpponent = true;
        }
    }


    /// <summary>
    /// True when another unit within 11 units of FrontPoint is found in AllyAllUnits for
    /// non-enemies or EnemyAllUnits for enemies. Null entries and this object are skipped.
    /// </summary>
    public bool AreAlliesInFront()
    {
        List<GameObject> friendList;

        if (IsEnemy() == false)
        {
            friendList = GameModel.AllyAllUnits;
        }
        else
        {
            friendList = GameModel.EnemyAllUnits;
        }


        foreach (GameObject obj in friendList)
        {
            if (obj != null && obj != gameObject)
            {
                if (Vector3.Distance(FrontPoint.position, obj.transform.position) < 11)
                {
                    {

                        if (obj != null)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same scan over the opposing side's list, with a 25-unit reach.
    /// </summary>
    public bool EnemiesInFront()
    {
        List<GameObject> enemyList;
        if (IsEnemy())
        {
            enemyList = GameModel.AllyAllUnits;
        }
        else
        {
            enemyList = GameModel.EnemyAllUnits;
        }

        foreach (GameObject obj in enemyList)
        {
            if (obj != null)
            {
                if (Vector3.Distance(FrontPoint.position, obj.transform.position) < 25)
                {
                    {

                        if (obj != null)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A non-enemy unit takes 100 lives from any enemy BaseCharacter entering its trigger; enemy
    /// units never deal this damage.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        var unit = other.GetComponent<BaseCharacter>();
        if (unit != null)
        {
            if (unit.IsEnemy() && !this.IsEnemy())
            {
                unit.lives -= 100;
            }
        }
    }


    public override void OnRecieveDamage()
    {

        // Smoke shows while lives are under HealthForDamageParticles (default 40). SetActive is
        // called only when that state changes.
        bool isActive = lives < HealthForDamageParticles;
        if (isActive != DamageParticles.gameObject.activeSelf)
        {
            DamageParticles.gameObject.SetActive(isActive);
        }


    }


    public override void SetNewOpponent(Transform opponentTransform)
    {
        // Hands the new opponent to the look-at component that aims the turret.
        TurretAI.target = opponentTransform ;
    }

}
