/*
 * Runs one unit of the battle frame by frame through two delegates: _action holds its behaviour
 * (idle, running to an opponent, attacking, throwing a grenade, camping, reloading, mining gold)
 * and _animationAction holds its animation state, and each Start method swaps them. OnStart finds
 * the unit's named children, subscribes it to the GameModel attack, idle and win events of its
 * side, and picks its first action. Update calls _action, unless a click order is still being
 * walked, then calls _animationAction and kills the unit once lives fall under 1. While attacking,
 * it drains the target's lives per second, or heals a target of its own side. Death leaves blood,
 * reports the death to GameModel by side, and leaves a ragdoll or plays a death clip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Character : BaseCharacter {
    /// <summary>
    /// Lives per second taken from an opposing target while attacking, scaled by
    /// _unitDamageFactors; with damage 1 and factor 1, a frame of 0.02 s takes 0.02 lives.
    /// </summary>
    public float damage;
    /// <summary>
    /// A target closer than this is attacked instead of chased; for a unit with an archer, a tank
    /// target's TankSize is first subtracted from the distance.
    /// </summary>
    public float minAttackDistance;
    /// <summary>
    /// Multiplied by three each time OnStart runs.
    /// </summary>
    public float castleStoppingDistance;
    public int addGold;
    public string attackTag;
    /// <summary>
    /// Tag of the castles that findClosestCastle, findClosestCastle2 and findRandomCastle search;
    /// SetIsEnemy sets it to "Player Castle".
    /// </summary>
    public string attackCastleTag;
    public ParticleSystem dieParticles;
    [HideInInspector]  public bool selected;
    [HideInInspector]  public bool IsTroop;
    [HideInInspector]  public Vector3 castleAttackPosition;
    /// <summary>
    /// When set, OnStart starts the spawnSkeletons coroutine, which needs spawnEffect, skeleton,
    /// _skeletonSpawnPos and at least one Animator in the children.
    /// </summary>
    [Space(10)]  public bool wizard;
    public ParticleSystem spawnEffect;
    public GameObject skeleton;
    public int skeletonAmount;
    public float newSkeletonsWaitTime;
    /// <summary>
    /// Copied from the agent in OnStart.
    /// </summary>
    private float defaultStoppingDistance;
    private GameObject castle;
    private bool wizardSpawns;
    /// <summary>
    /// Every Animator in the children, gathered in OnStart; SetIsAttacking sets the bool named by
    /// ATTACKING on each, and the wizard coroutine reads and sets bools on the first.
    /// </summary>
    private Animator[] animators;
    private Vector3 targetPosition;
    private ParticleSystem dustEffect;
    private Vector3 defensePos;
    [SerializeField]
    private string[] _attackingAnimNames;//Pick one attack anim names based on random value
    [SerializeField]
    private string[] _walkingAnimNames;//Pick one running anim names based on random value
    [SerializeField]
    private bool _goldCollector;
    /// <summary>
    /// Bucket fill from 0 to 1; mining adds deltaTime/5, so five seconds at the gold fill it, and
    /// the gate empties it.
    /// </summary>
    private float _collectedGold;
    [SerializeField]
    private ResourceBucketVisuals _resourceBucket;
    [SerializeField]
    private Material _enemyMaterial;
    [SerializeField]
    private Renderer[] _renderers;
    [SerializeField]
    private bool _isArmy;
    [SerializeField]
    private bool _useEnemyMaterials = true;
    /// <summary>
    /// Multiplier on damage by the target's UnitType; a type that is missing counts as 1.
    /// </summary>
    [SerializeField]
    private GameObjectUnitDamageFactorDictionary _unitDamageFactors = SerializableDictionary<UnitTypes, float>.New<GameObjectUnitDamageFactorDictionary>();
    [SerializeField]
    private bool _useBlood = true;
    [SerializeField]
    private SoundsGroup _goldMiningSounds;
    [SerializeField]
    private Transform _skeletonSpawnPos;
    [SerializeField]
    private Animation _animation;
    [SerializeField]
    private string RUNNING = "Running";
    [SerializeField]
    public string ATTACKING = "Attacking";//Medics can physically attack
    [SerializeField]
    private string IDLE = "Idle";//Not attacking;
    [SerializeField]
    public string THROW_GRENADE = "ThrowGrenade";
    [SerializeField]
    public string RELOAD = "Reload";
    [SerializeField]
    public string CROUCH_RELOAD = "CrouchReload";
    [SerializeField]
    public string DEATH = string.Empty;
    [SerializeField]
    private bool _debug;
    [SerializeField]
    private archer _archer;
    [SerializeField]
    private ParticleSystem[] _particles;
    /// <summary>
    /// Seconds between starting an attack animation and turning shoot particle emission back on
    /// through PlayParticlesDelayed.
    /// </summary>
    [SerializeField]
    private float _particlesDelay;
    [SerializeField]
    private GameObject _ragdollPrefab;
    [SerializeField]
    private GameObject _bloodPrefab;
    [SerializeField]
    private int _attackSoundsGroupA;
    [SerializeField]
    private float _attackSoundsPitch = 1f;
    [SerializeField]
    private RandomSprite _randomMeleeWeapon;
    [SerializeField]
    private BloodyMesh[] _bloodyMeleeMeshes;
    [SerializeField]
    private SetRandomSkinnedMesh _setRandomSkinnedMesh;
    [SerializeField]
    private SetRandomMaterial _setRandomMaterials;
    [SerializeField]
    private bool _canCrouchAttack;
    [SerializeField]
    private bool _canCrouch;
    [SerializeField]
    private bool _isCrouching;
    string ENEMY = "Enemy";
    [SerializeField]
    string CROUCH_WALK = string.Empty;
    [SerializeField]
    string CROUCH_IDLE = string.Empty;
    [SerializeField]
    public string CROUCH_SHOOT = string.Empty;
    /// <summary>
    /// Bounds for the random stay of StartActionCamping, which draws _maxCampTimeCurrent from them.
    /// </summary>
    [SerializeField]
    private float _minCampTime = 1f;
    [SerializeField]
    private float _maxCampTime = 10f;
    [SerializeField]
    private float _maxCampTimeCurrent = 10f;
    [SerializeField]
    private string _debugText;
    [SerializeField]
    private float _campTimer;
    /// <summary>
    /// Counted down while running to an opponent; OnStart sets it to 2 to 5 seconds, and leaving
    /// camping or a camping attack sets it to a whole 7 to 11 (Random.Range excludes 12).
    /// </summary>
    [SerializeField]
    private float _campCooldown;

    private float _attackCooldownTimer;
    /// <summary>
    /// OnStart sets it to 5 or 6, as the integer Random.Range excludes 7.
    /// </summary>
    private float _coverMinDist = 5f;
    [SerializeField]
    private float _attackCooldownMax = 1f;
    /// <summary>
    /// Drawn in OnStart: true for about half the units, and for all with _alwaysStopsWhenShoots;
    /// such a unit stops its agent and zeroes its speed when it starts attacking.
    /// </summary>
    private bool _stopsWhenShoots;
    [SerializeField]
    private bool _canThrowGrenade;
    [SerializeField]
    private Transform _raycastPoint;
    [SerializeField]
    private Transform[] _bloodPoints;
    [SerializeField]
    private bool _alwaysStopsWhenShoots;
    private Vector3 _startPosition;
    public bool StopsWhenShoots{
        get{
            return _stopsWhenShoots;
        }
    }
    public bool Crouching {    get {   return _isCrouching;   }  }
    [SerializeField]
    public int AmmoMaxCount = 1;
    [SerializeField]
    public int AmmoCurrent = 1;
    /// <summary>
    /// When false, StartReloading only refills AmmoCurrent and plays no reload.
    /// </summary>
    [SerializeField]
    private bool _needsReload = true;
    [SerializeField]
    private float _aimRotateAdjust;
    [SerializeField]
    private float _animatorStartY;
    /// <summary>
    /// Z range of the unit in which its model keeps its start height; outside it GetAnimationHeight
    /// raises the model by 0.25.
    /// </summary>
    [SerializeField]
    private float _pavementMin = 1.8f;
    [SerializeField]
    private float _pavementMax = 23.3f;
    /// <summary>
    /// Behaviour called by Update each frame; OnStart sets it to ActionNoAction, so it holds a
    /// method from then on.
    /// </summary>
    private Action _action;
    private Action _attackAction;
    private Action _animationAction;
    [SerializeField]
    private AudioSource _walkAudioSource;
    /// <summary>
    /// Agent speed at OnStart; attacking sets speed to 0, and StartRunToOpponent and click orders
    /// restore this value.
    /// </summary>
    private float _startSpeed;
    [SerializeField]
    private bool _canSeeOpponent;
    private bool _setRunning;
    [SerializeField]
    private CrouchCover _currentCrouchCover;
    [SerializeField]
    private Vector3 _currentCrourchCoverPoint;
    private float defenseRange = 50f;
    private System.Collections.Generic.Dictionary<UnitTypes, float> UnitDamageFactors { 
        get {
            return _unitDamageFactors.dictionary;
        }
    }
    /// <summary>
    /// Playing starts from a random time within the clip (up to 0.01 s before its end), so each
    /// unit's walk loop begins at its own offset.
    /// </summary>
    private void SetWalkAudio(bool walk) {
        if (_walkAudioSource!= null) {
            if (walk) {
                _walkAudioSource.Play(); 
                _walkAudioSource.time = UnityEngine.Random.Range(0f, _walkAudioSource.clip.length-0.01f );
            }else {
                _walkAudioSource.Stop();
            }
        }


    }
    public GameObject BloodPrefab {
        get{
            return _bloodPrefab;
        }
    }
    /// <summary>
    /// Each non-null system is played either way; with emission off it plays on but emits no new
    /// particles.
    /// </summary>
    private void SetShootParticles(bool isEnabled){
        for (int i = 0; i < _particles.Length;i++){
            if ( _particles[i] != null) {
                ParticleSystem.EmissionModule em = _particles[i].emission;
                em.enabled = isEnabled;
                _particles[i].Play();

            }
        }
    }

    private void PlayParticlesDelayed() {
        SetShootParticles(true);
    }
    /// <summary>
    /// Requires children named "Health" (holding "Healthbar" with a Slider) and "selected object":
    /// Transform.Find returns null for a missing one and the .gameObject access then throws.
    /// </summary>
    public override void OnStart() {
        if (_walkingAnimNames.Length > 0) {
            int index = UnityEngine.Random.Range(0, _walkingAnimNames.Length);
            RUNNING = _walkingAnimNames[index];
        }
        // Start height of the model, the base that UpdateAnimatorHeight adds the pavement offset
        // to.
        _animatorStartY = _animation.transform.localPosition.y ;
        UpdateAnimatorHeight();
        _campCooldown = 2f + UnityEngine.Random.value * 3f;
        _coverMinDist = UnityEngine.Random.Range(5,7);
        SetShootParticles(false);
        _animationAction = ActionNoAction;
        if ( UnityEngine.Random.value >0.5f || _alwaysStopsWhenShoots) {
            _stopsWhenShoots = true;
        }
        // OnDisable removes the handlers from the event set chosen by IsEnemy at that time, so the
        // side should be the same when both run.
        if (IsEnemy()) {
            GameModel.OnOpponentAttackStart += RecieveCommandAttack;
            GameModel.OnOpponentIdleStart += StartActionIdle;
        }else {
            GameModel.OnPlayerAttackStart += RecieveCommandAttack;
            GameModel.OnPlayerIdleStart += StartActionIdle;
            GameModel.OnPlayerWin += OnPlayerWin;
        }
     
        _action = ActionNoAction;
        if (IsEnemy() && _useEnemyMaterials) {
            for (int i = 0; i < _renderers.Length; i++) {
                _renderers[i].material = _enemyMaterial;
            }
        }

        castleStoppingDistance *= 3;
        selected = false;
        goingToClickedPos = false;
        if (agent == null) {
            agent = gameObject.GetComponent<NavMeshAgent>();

        }
        animators = gameObject.GetComponentsInChildren<Animator>();

        defaultStoppingDistance = agent.stoppingDistance;

        health = transform.Find("Health").gameObject;
        healthbar = health.transform.Find("Healthbar").gameObject;
        health.SetActive(false);
        selectedObject = transform.Find("selected object").gameObject;
        selectedObject.SetActive(false);

        //Setting slider maximum healthbar
        Slider healthbarSlider = healthbar.GetComponent<Slider>();
        // The slider's maximum becomes the start lives, so its value can be set straight to the
        // remaining lives.
        healthbarSlider.maxValue = lives;
        startLives = lives;

        if (transform.Find("dust")) {
            dustEffect = transform.Find("dust").gameObject.GetComponent<ParticleSystem>();

        }


        if (wizard) {
            StartCoroutine(spawnSkeletons());
        }

        SetIsAttacking(false);
        PlayAnimation(IDLE);
        if (dustEffect != null) {
            SetDust(false);
        }

        _startSpeed = agent.speed;
            // Records where the unit stands 0.3 s in; ActionRunningToCover and running with no
            // target head back there.
            Invoke("SetStartPos", 0.3f);


        // An enemy or army unit that has moved less than 0.2 since its 0.3 s position by 2 s is
        // killed; the position is taken again at 2.1 s and checked again at 6 s, so a unit that
        // stops moving in between also dies.
        if (IsEnemy()||IsArmy()) {
            Invoke("CheckStartPos", 2);
            Invoke("SetStartPos", 2.1f);
            Invoke("CheckStartPos", 6);
        }
        // With this game flag set, the unit looks for a target and starts running now instead of
        // waiting for an attack command.
        if (GameModel.AdditionalEnemyUnits) {
            findCurrentOpponentMedic();
            StartRunToOpponent();
        }
        if (_goldCollector) {
            // At least one Gold-tagged object must exist: with none, Random.Range(0, 0) gives 0
            // and golds[0] throws.
            GameObject[] golds = GameObject.FindGameObjectsWithTag("Gold");
            _gold = golds[UnityEngine.Random.Range(0, golds.Length)].transform;
            _action = ActionGoldMining;
        }
    }
    private Transform _gold;
    //Mines its gold until the bucket is full, then brings it to the gate: addGold for the player
    private void ActionGoldMining() {
        // A full bucket (1 or more) sends it to the player's gate, otherwise to its gold; within
        // stoppingDistance + 1 of the goal counts as arrived, so with a stopping distance of 2
        // that is 3 units.
        Vector3 goal = _collectedGold >= 1f ? PlayerCastleVisuals.Instance.GatePosPlayer.position : _gold.position;
        if (Vector3.Distance(transform.position, goal) > agent.stoppingDistance + 1f) {
            agent.SetDestination(goal);
            PlayAnimation(RUNNING);
        } else if (_collectedGold >= 1f) {
            CharacterManager.Instance.AddGold(addGold, true);
            _collectedGold = 0;
        } else {
            PlayAnimation(ATTACKING);//its pick's swings, whose event sounds them
            _collectedGold += Time.deltaTime / 5f;
        }
        // Updated every frame, including while walking, so the bucket shows the current fill.
        _resourceBucket.SetFillPercent(_collectedGold);
    }
    private void SetStartPos() {
        _startPosition = transform.position;
    }
    /// <summary>
    /// Death when the unit is within 0.2 of the position SetStartPos last recorded.
    /// </summary>
    private void CheckStartPos() {
        if(Vector3.Distance( _startPosition, transform.position ) < 0.2f) {
            Debug.Log("CheckStartPos Death");
            Death();
        }
    }
    /// <summary>
    /// Subscribed only by player-side units: it halts the unit, destroys its archer, then this
    /// component, so the unit stays as an idle body; destroying the component calls OnDisable,
    /// which removes the handlers.
    /// </summary>
    private void OnPlayerWin() {
        SetShootParticles(false);
        StartIdleAnimationAction();
        SetIsAttacking(false);
        PlayAnimation(IDLE);
        agent.isStopped = true;
        _action = ActionNoAction;
        if (_archer != null) {
            _archer.ForceStopShooting();
            Destroy(_archer);
        }
        Destroy(this);
    }
    
    private void ActionAnimationReloading() {
    }
    private void ActionNoAction() {
        
    }
    public void SetIsEnemy() {
        _isEnemy = true;
        attackCastleTag = "Player Castle";
    }
    public void SetIsArmy() {
        _isArmy = true;
    }
    public void SetAI(string ai) {
        if (ai == "Turret") {
            GetComponent<NavMeshAgent>().speed = 0;//OnStart keeps it as _startSpeed: the unit keeps its place and shoots what comes in range
        }
    }
    /// <summary>
    /// Sight is a Linecast from _raycastPoint to 5 above the target's position; any collider the
    /// line meets hides the target.
    /// </summary>
    private void UpdateCanSeeOpponent() {
        if (currentTarget == null) {
            _canSeeOpponent = false;
            return;
        }
        Vector3 opponentPoint = currentTarget.transform.position;
        opponentPoint.y += 5;
        if(Physics.Linecast(_raycastPoint.position, opponentPoint)) {
            _canSeeOpponent = false;
            return;
        }
        _canSeeOpponent = true;
    }
    /// <summary>
    /// A request for the clip already set is ignored, so calling it every decision does not restart
    /// the clip; the name must be a clip added to the Animation, or _animation[name] is null and
    /// .clip throws.
    /// </summary>
    public void PlayAnimation(string name) {
        if (_animation!=null) {
            if (_animation.clip.name != name) {
                _animation.clip = _animation[name].clip;
                _animation.Play(name);
            }
        }
    
    }
    private void StartRunningAnimationAction() {
        if (  _animation!=null) {
                PlayAnimation(RUNNING);

        }
  
        IsAttacking = false;
        if ( dustEffect && !dustEffect.isPlaying) {
            dustEffect.Play();
        }
    }
    

    private void RunningAnimationAction(){
    }
    /// <summary>
    /// All three branches play IDLE; only when there are Animators is their attack bool cleared
    /// too.
    /// </summary>
    public override void StartIdleAnimationAction() {
        SetShootParticles(false);

        _animationAction = IdleAnimationAction;
       
        if (animators != null) {
            if (animators.Length > 0) {
                SetIsAttacking(false);
                PlayAnimation(IDLE);
            }else {
                PlayAnimation(IDLE);

            }
        }else {
            PlayAnimation(IDLE);
        }

        if (dustEffect && dustEffect.isPlaying) {
            dustEffect.Stop();
        }
        IsAttacking = false;
    }

    private void IdleAnimationAction(){
    }
    /// <summary>
    /// Shoot particles come back on after _particlesDelay through PlayParticlesDelayed, as
    /// SetShootParticles(false) may have turned emission off.
    /// </summary>
    private void StartAttackAnimationAction() {
        _animationAction = AttackAnimationAction;
        if (_archer != null) {
            _archer.ArcherCanShoot = true;
        }
        IsAttacking = true;
        if (_animation != null) {
                PlayAnimation(ATTACKING);
         
        }
        if (dustEffect && dustEffect.isPlaying) {
            dustEffect.Stop();
        }
        Invoke("PlayParticlesDelayed", _particlesDelay);
    }
    private void StartCrouchAttackAnimationAction() {
        _animationAction = CrouchAttackAnimationAction;
        if (_archer != null) {
            _archer.ArcherCanShoot = true;
        }
        _animation.Play(CROUCH_SHOOT);
        IsAttacking = true;
        Invoke("PlayParticlesDelayed", _particlesDelay);
    }
    private void StartShootAttackAnimationAction() {
        _animationAction = ShootAttackAnimationAction;
        if (_archer != null) {
            _archer.ArcherCanShoot = true;
        } else if (_attackingAnimNames.Length > 1) {
            int index = UnityEngine.Random.Range(0, _attackingAnimNames.Length);
            PlayAnimation(_attackingAnimNames[index]);
        } else {
            PlayAnimation(ATTACKING);

        }
        IsAttacking = true;
        Invoke("PlayParticlesDelayed", _particlesDelay);
    }
    private void StartThrowGrenadeAnimationAction() {
        _animationAction = ThrowGrenadeAnimationAction;
        if (_archer != null) {
            _archer.StartActionThrowGrenade();
        }
        _animation.Play(THROW_GRENADE);
        IsAttacking = true;
        Invoke("PlayParticlesDelayed", _particlesDelay);
    }
    /// <summary>
    /// Called each attack cycle: plays the attack sound, marks melee weapons bloody from the second
    /// cycle on, and draws the next ATTACKING name for the following PlayAnimation.
    /// </summary>
    private void NextAttackAnimation() {
        GameSounds.Instance.PlayAttackSound( _attackSoundsGroupA,  _attackSoundsPitch );
        if (_attackCount>0) {
            if(_randomMeleeWeapon != null) {
                _randomMeleeWeapon.SetBloody();
            }
            if(_bloodyMeleeMeshes.Length > 0) {
                for(int i = 0; i < _bloodyMeleeMeshes.Length; i++) {
                    _bloodyMeleeMeshes[i].SetBloody();
                }
            }
        }
        if (_attackingAnimNames.Length > 0) {
            int index = UnityEngine.Random.Range(0, _attackingAnimNames.Length);
            ATTACKING = _attackingAnimNames[index];
        }
        _attackCount++;
    }
    int _attackCount = 0;
    
    /// <summary>
    /// A clip that has ended is restarted here with a new cycle; a looping clip keeps isPlaying
    /// true, so for it this branch does not run and its animation events drive the shots instead.
    /// </summary>
    private void AttackAnimationAction(){
        if (_debug) {
            Debug.Log("AttackAnimationAction" + Time.timeSinceLevelLoad);
        }
        if (_animation!=null && !_animation.isPlaying) {
                NextAttackAnimation();
                PlayAnimation(ATTACKING);
                if (_archer != null && !_throwingGrenade) {
                    _archer.ForceShootParticles();
                    PlayAttackSound();
                }
                Invoke("PlayParticlesDelayed", _particlesDelay);
        }
    }
    private void ReloadAnimationAction() {

    }
    public void PlayAttackSound() {
        GameSounds.Instance.PlayAttackSound( _attackSoundsGroupA, _attackSoundsPitch );
    }
    private void ShootAttackAnimationAction() {
    }
    private void ThrowGrenadeAnimationAction() {
    }
    private void CrouchAttackAnimationAction() {
        
        if (_debug) {
           Debug.Log("CrouchAttackAnimationAction" + Time.timeSinceLevelLoad);
        }
        // Only a unit with no Animators, a stopped Animation and no archer gets its particles
        // turned back on here.
        if (animators.Length==0 && _animation!=null  && !_animation.isPlaying && _archer == null ) {
            Invoke("PlayParticlesDelayed", _particlesDelay);
        }
    }
    /// <summary>
    /// The bool's name is ATTACKING, which NextAttackAnimation may have changed to another name.
    /// </summary>
    public void SetIsAttacking(bool isAttacking) {
        if (animators != null) {
            foreach (Animator animator in animators) {
                animator.SetBool(ATTACKING, isAttacking);
            }
        }

    }

    private void OnEnable() {
    }
    private void OnDisable() {
        if (IsEnemy()) {
            GameModel.OnOpponentAttackStart -= RecieveCommandAttack;
            GameModel.OnOpponentIdleStart -= StartActionIdle;
        }else  {
            GameModel.OnPlayerAttackStart -= RecieveCommandAttack;
            GameModel.OnPlayerIdleStart -= StartActionIdle;
            GameModel.OnPlayerWin -= OnPlayerWin;

        }
    }
    /// <summary>
    /// The 0.1 s delay runs RecieveCommandAttack, which starts running unless the unit is a gold
    /// collector.
    /// </summary>
    public void DelayedAttackStart() {
        Invoke("RecieveCommandAttack", 0.1f);
    }


    /// <summary>
    /// Z strictly between _pavementMin and _pavementMax keeps the start height; with the defaults,
    /// z 10 keeps it and z 0 or 30 adds 0.25.
    /// </summary>
    private float GetAnimationHeight() {
        float height = _animatorStartY;
        if (transform.position.z > _pavementMin && transform.position.z < _pavementMax) {
            height = _animatorStartY;

        } else {
            height = _animatorStartY + 0.25f;
        }
        return height;
    }
    private void UpdateAnimatorHeight() {
        _animation.transform.localPosition = new Vector3(_animation.transform.localPosition.x, GetAnimationHeight(), _animation.transform.localPosition.z);
    }
    /// <summary>
    /// A unit whose agent is off the NavMesh dies here instead of running; otherwise the grenade
    /// flag is cleared and the speed lowered by an attack is restored.
    /// </summary>
    public void StartRunToOpponent() {
        _throwingGrenade = false;
        if (!agent.isOnNavMesh) {
            Death();
            return;
        }
        SetWalkAudio(true);
        agent.isStopped = false;
        agent.speed = _startSpeed;
        _action = ActionRunningToOpponent;
        if (_animationAction != RunningAnimationAction) {
            StartRunningAnimationAction();
        }
        if (agent == null) {
            agent = gameObject.GetComponent<NavMeshAgent>();

        }
     
        if (dustEffect != null) {
            SetDust(true);
        }
        PlayAnimation(RUNNING);
        SetIsAttacking(false);

    }
    private void SetDust(bool enabled) {
        dustEffect.gameObject.SetActive(enabled);
    }
    private void RecieveCommandAttack() {
        if (!_goldCollector) {
            StartRunToOpponent();
        }
    }
    
    /// <summary>
    /// Halts the agent and leaves ActionIdle to decide when to run again.
    /// </summary>
    private void StartActionIdle() {
        SetIsAttacking(false);
        PlayAnimation(IDLE);
        agent.isStopped = true;
        _action = ActionIdle;
    }
    /// <summary>
    /// _aiTimer is not reset here, so after the first 2 seconds the search repeats every frame; the
    /// unit runs when the target is of the other side and under 15 away, or is of its own side and
    /// not a tank.
    /// </summary>
    private void ActionIdle(){
        _aiTimer += Time.deltaTime;
        if(_aiTimer > 2) {
            findCurrentOpponentMedic();
            if (currentTarget != null) {
                BaseCharacter character = currentTarget.GetComponent<BaseCharacter>();
                if (character != null ) {
                    float distance = Vector3.Distance(transform.position, currentTarget.position);
                    if((character.IsEnemy() != IsEnemy() &&  distance< 15 ) ||   (!character.IsTank && character.IsEnemy()==IsEnemy())) {
                    StartRunToOpponent(); }
                }
                Vector3 lookAtTarget = currentTarget.transform.position;
                lookAtTarget.y = transform.position.y;
                transform.LookAt(lookAtTarget);
            }
        }
    }
    /// <summary>
    /// Called by the miner's attack clip event on each swing of the pick.
    /// </summary>
    public void OnGoldMinerAttack() {
        _goldMiningSounds.PlayRandomSound();
    }
    public void OnSwordAttackSound() {
        GameSounds.Instance.PlaySwordSounds(transform.position);
    }
    public bool IsArmy(){
        return _isArmy;
    }
    public bool IsEnemy() {
        return _isEnemy;
    }

    private void SetHealthBarColor() {
        Transform fillGO = transform.Find("Fill");
        Debug.Log("fillGO != null = " + (fillGO != null));
        if (fillGO != null) {
            Image fillImage = fillGO.GetComponent<Image>();
            if (IsEnemy()) {
                fillImage.color = Color.red;
            } else {
                fillImage.color = Color.cyan;
            }
        }
    }
    /// <summary>
    /// The bar stays hidden until lives differ from startLives; then the slider shows lives and its
    /// fill is red for enemies, cyan for others.
    /// </summary>
    private void UpdateHealthBar() {
        if (lives != startLives) {
            health.SetActive(true);
            Slider healthbarSlider = healthbar.GetComponent<Slider>();
            healthbarSlider.value = lives;

            if (healthbarSlider != null) {
                if (IsEnemy()) {
                    healthbarSlider.fillRect.GetComponent<Image>().color = Color.red;

                }else {
                    healthbarSlider.fillRect.GetComponent<Image>().color = Color.cyan;
                }
            }
        }
    }

    /// <summary>
    /// Heads back to the position SetStartPos recorded.
    /// </summary>
    private void StartActionRunningToCover() {
        agent.SetDestination(_startPosition);
        _action = ActionRunningToCover;
    }
    float _aiTimer;
    /// <summary>
    /// Seconds between decisions of the timed actions, which otherwise only move the timer.
    /// </summary>
    const float _aiRefresh = 0.444f;
    /// <summary>
    /// _aiTimer is not reset here; once past _aiRefresh, within 20 of the start position the unit
    /// idles, farther away it runs to an opponent.
    /// </summary>
    private void ActionRunningToCover() {
        _debugText = "ActionRunningToCover";
        UpdateAnimatorHeight();
        _aiTimer +=   Time.deltaTime ;
        if (_aiTimer > _aiRefresh) {
            
            if (Vector3.Distance(transform.position, _startPosition) < 20) {
                StartActionIdle();
            } else {
                StartRunToOpponent();
            }
           
        }
    }
    /// <summary>
    /// Staying put: the target is searched every _aiRefresh, ammo at 0 starts a reload, a target
    /// under minAttackDistance starts a camping attack, and after _maxCampTimeCurrent the unit runs
    /// on.
    /// </summary>
    private void ActionCamping() {
        _debugText = "ActionCamping";
        _campTimer +=  Time.deltaTime ;
        _aiTimer+= Time.deltaTime ;
        if (_aiTimer>_aiRefresh) {
            findCurrentOpponentMedic();
            _aiTimer = 0;
        }
        if(AmmoCurrent<=0) {
            StartActionCampingReloading();
        }
        if(currentTarget != null && Vector3.Distance(transform.position,  currentTarget.transform.position) < minAttackDistance) {
            StartCampingAttacking();
        }

        if (_campTimer  > _maxCampTimeCurrent) {
            _campCooldown = UnityEngine.Random.Range(7, 12);
            StartRunToOpponent();
        }
    }
    /// <summary>
    /// The float Random.Range includes both bounds, so the stay is 1 to 10 seconds with the
    /// defaults.
    /// </summary>
    private void StartActionCamping() {
        _maxCampTimeCurrent =UnityEngine.Random.Range( _minCampTime, _maxCampTime);
        SetWalkAudio(false);
        _action = ActionCamping;
        agent.isStopped = true;
        if (_canCrouch) {
            _isCrouching = true;
            _animation.Play(CROUCH_IDLE);
        }
    }
    private void ActionRunningToOpponent(){
        _campCooldown -= Time.deltaTime;
        _debugText = "ActionRunningToOpponent" + _aiTimer;
        UpdateAnimatorHeight();
        // Looking at 2·position − camera turns the bar's forward along the line from the camera
        // through the unit; with the unit at the origin and the camera at (0, 10, −10) it looks at
        // (0, −10, 10).
        health.transform.LookAt(2 * transform.position - Camera.main.transform.position);

        _attackCooldownTimer += Time.deltaTime;
        _aiTimer += Time.deltaTime;
        // The decision runs once per _aiRefresh: sight, NavMesh check, target search, then attack
        // or chase.
        if (_aiTimer > _aiRefresh) {

            UpdateCanSeeOpponent();

            if (!agent.isOnNavMesh) {
                Death();
                return;
            }
            findCurrentOpponentMedic();
            _aiTimer = 0;
            
            // Example with an archer: distance 40 to a tank with TankSize 8 gives 32, under a
            // minAttackDistance of 35, so the unit attacks.
            if(_archer != null && currentTarget!=null) {
                
                float distance = Vector3.Distance(transform.position, currentTarget.transform.position);
                if(currentTarget != null) {
                    BaseCharacter character = currentTarget.GetComponent<BaseCharacter>();
                    if(character != null && character.IsTank) {
                        distance -= character.TankSize;
                    }
                }
                  
                    if (currentTarget != null && distance < minAttackDistance  ) {
                        StartAttacking();
                    } else if (currentTarget != null) {
                        if (_animationAction != RunningAnimationAction) {
                            StartRunningAnimationAction();
                        }
                        agent.SetDestination(currentTarget.transform.position);
                        StartRunToOpponent();

                    }
                
            }else if(currentTarget != null) {
                float distance = Vector3.Distance(transform.position, currentTarget.transform.position);

                    if (distance < minAttackDistance) {
                        StartAttacking();
                    } else if (currentTarget != null) {
                        if (_animationAction != RunningAnimationAction) {
                            StartRunningAnimationAction();
                        }
                        agent.SetDestination(currentTarget.transform.position);
                        StartRunToOpponent();
                    }
                
            } else {
                // With no target the unit walks back to its start position.
                agent.SetDestination(_startPosition);
                StartRunningAnimationAction();
            }
        }
    }
    /// <summary>
    /// The unit dies in its next Update; the flag makes Death push the ragdoll with
    /// AddExplosiveForce.
    /// </summary>
    public void GrenadeDamage(float amount) {
        lives -= amount;
        if (lives < 1) {
            _grenadeDeath = true;
        }
    }

    /// <summary>
    /// With an archer: a unit that can crouch crouches half the time; standing, it shoots when a
    /// random draw passes 0.5 or the target is over 15 away, otherwise it throws a grenade if it
    /// can. Callers check currentTarget before calling.
    /// </summary>
    private void StartAttacking() {
        SetWalkAudio(false);
        _setRunning = false;
        AmmoCurrent--;
        if (_archer != null) {

            if (_canCrouchAttack) {
                if (UnityEngine.Random.value >0.5f) {
                    _isCrouching = true;
                    StartCrouchAttackAnimationAction();
                }else {
                    _isCrouching = false;
                }
            }
            if (!_isCrouching) {
                if ((UnityEngine.Random.value > 0.5f || UnityEngine.Vector3.Distance(transform.position, currentTarget.transform.position) > 15 ) ) {
                    StartShootAttackAnimationAction();
                }else {
                    if (_canThrowGrenade) {
                        _throwingGrenade = true;
                        StartThrowGrenadeAnimationAction();
                        agent.isStopped = true;
                    }
                }
            }

            // Crouching or stopping-when-shooting units halt and drop to speed 0 until
            // StartRunToOpponent restores _startSpeed.
            if(_stopsWhenShoots || _isCrouching) {
                agent.isStopped = true;
                agent.speed = 0;
            } 
            if(_throwingGrenade) {
                _action = ActionThrowGrenade;
            }else {
                _action = ActionAttacking;

            }
            if(_archer!=null && !_throwingGrenade) {
                _archer.ForceShootParticles();
            }
        }else {
           
            StartShootAttackAnimationAction();
            _action = ActionAttacking;
            agent.isStopped = true;
            agent.speed = 0;
        }
    }
    /// <summary>
    /// AmmoCurrent is refilled at once in both cases; ActionReloading refills it again when the
    /// clip ends.
    /// </summary>
    public void StartReloading() {
        if ( _needsReload ) {
            agent.isStopped = true;
            _setRunning = false;
            _animationAction = ActionAnimationReloading;
            if (_isCrouching ) {
                _animation.Play(CROUCH_RELOAD);
            }else {
                _animation.Play(RELOAD);
            }

            _action = ActionReloading;
        }
        AmmoCurrent = AmmoMaxCount;
    }
    private void StartActionCampingReloading() {
        agent.isStopped = true;
        _setRunning = false;
        AmmoCurrent = AmmoMaxCount;
        _animationAction = ActionAnimationReloading;

         if (_isCrouching) {
            _animation.Play(CROUCH_RELOAD);
        }else {
            _animation.Play(RELOAD);
        }

        _action = ActionCampingReloading;
    }
    /// <summary>
    /// Switches to ActionCampingAttacking, which keeps the unit crouched while it fights.
    /// </summary>
    private void StartCampingAttacking() {
        SetWalkAudio(false);
        agent.isStopped = true;
       
        _setRunning = false;
        if (_archer != null) {
            _archer.ForceShootParticles();
        }
        _isCrouching = true;
        _action = ActionCampingAttacking;
    }
    /// <summary>
    /// Leaves for running, with a cooldown of 7 to 11, once the target is gone or beyond
    /// minAttackDistance; a target of its own side is healed 220 lives a second here.
    /// </summary>
    private void ActionCampingAttacking() {
        _debugText = "ActionCampingAttacking";
        SetWalkAudio(false);
        if (currentTarget == null) {
            _campCooldown = UnityEngine.Random.Range(7, 12);
            StartRunToOpponent();
            return;
        }
        if(Vector3.Distance(   currentTarget.transform.position  , transform.position)>minAttackDistance) {
            _campCooldown = UnityEngine.Random.Range(7, 12);
            StartRunToOpponent();
            return;
        }


        Vector3 lookAtTarget = currentTarget.transform.position;
        lookAtTarget.y = transform.position.y;
        transform.LookAt(lookAtTarget);
        _setRunning = false;

        BaseCharacter character = currentTarget.gameObject.GetComponent<BaseCharacter>();
        float damageFactor = 1f;
        if (character != null && _unitDamageFactors.dictionary.ContainsKey(character.UnitType)) {
            damageFactor = _unitDamageFactors.dictionary[character.UnitType];
        }


        if (character != null) {
            if (character.IsEnemy() != IsEnemy()) {
                // Example: damage 1, factor 2 and a 0.02 s frame take 0.04 lives, 2 a second.
                character.lives -= Time.deltaTime * damage * damageFactor;
            } else {
                character.lives += Time.deltaTime * 220f;
            }
        }
        StartCrouchAttackAnimationAction();
    }
    /// <summary>
    /// Waits for the reload clip to end, then runs on with full ammo.
    /// </summary>
    private void ActionReloading() {
        _debugText = "ActionReloading isPlaying=" + _animation.isPlaying;
        _aiTimer += Time.deltaTime;
        if (!_animation.isPlaying) {
            AmmoCurrent = AmmoMaxCount;
            StartRunToOpponent();
        }
    }
    private void ActionCampingReloading() {
        _debugText = "ActionCampingReloading";
       
        if ( !_animation.isPlaying ) {
            AmmoCurrent = AmmoMaxCount;
            StartActionCamping();
        }
    }
    /// <summary>
    /// Every _aiRefresh: no target sends the unit running, a target without BaseCharacter sends it
    /// to its start position, and a target out of range, or of its own side healed above twice its
    /// startLives, sends it running.
    /// </summary>
    private void ActionAttacking() {

        _aiTimer += Time.deltaTime;
        _debugText = "ActionAttacking";

        if (_aiTimer > _aiRefresh) {
            if (currentTarget == null) {
                StartRunToOpponent();
                return;
            }

            BaseCharacter character = currentTarget.GetComponent<BaseCharacter>();
            if(character != null) {
                if ( Vector3.Distance( currentTarget.transform.position, transform.position) > minAttackDistance ||  ( character.IsEnemy() == IsEnemy() && character.lives > character.startLives*2) ) {
                    StartRunToOpponent();
                    return;
                }
            }else {
                StartActionRunningToCover();
            }

            _aiTimer = 0;
        }
        if (currentTarget != null) {
            Vector3 lookAtTarget = currentTarget.transform.position;
            lookAtTarget.y = transform.position.y;
            transform.LookAt(lookAtTarget);
            _setRunning = false;

            BaseCharacter character = currentTarget.gameObject.GetComponent<BaseCharacter>();
            float damageFactor = 1f;
            if (character != null && _unitDamageFactors.dictionary.ContainsKey(character.UnitType)) {
                damageFactor = _unitDamageFactors.dictionary[character.UnitType];
            }
  
            if (character != null) {
                if (character.IsEnemy() != IsEnemy()) {
                    character.lives -= Time.deltaTime * damage * damageFactor;
                } else {
                    // Own-side targets gain 2 lives a second, until the check above ends it past
                    // twice startLives.
                    character.lives += Time.deltaTime *2;
                }
            }
            if (!_isCrouching) {
                if (_animationAction != AttackAnimationAction) {
                    StartAttackAnimationAction();
                }
            } else {
                if (_animationAction != CrouchAttackAnimationAction) {
                    StartCrouchAttackAnimationAction();
                }
            }
        } else {
            StartRunToOpponent();
            _aiTimer = 0f;
        }

    }
    /// <summary>
    /// The grenade throw ends when its clip stops playing, whatever the target does.
    /// </summary>
    private void ActionThrowGrenade() {
        _aiTimer += Time.deltaTime;
        _debugText = "ActionThrowGrenade";
        if (currentTarget != null) {
            Vector3 lookAtTarget = currentTarget.transform.position;
            lookAtTarget.y = transform.position.y;
            transform.LookAt(lookAtTarget);
            _setRunning = false;
        }

        if (!_animation.isPlaying ) {
            StartRunToOpponent();
            _aiTimer = 0f;
        }
    }

    bool _throwingGrenade;
    /// <summary>
    /// True while normalizedTime is under half the state's length; for a 2 s state, until
    /// normalizedTime reaches 1.
    /// </summary>
    private bool AnimatorIsPlaying() {
        return animators[0].GetCurrentAnimatorStateInfo(0).length >
               animators[0].GetCurrentAnimatorStateInfo(0).normalizedTime * 2f;
    }

    private bool AnimatorIsPlaying(string stateName) {
        return AnimatorIsPlaying() && animators[0].GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }

    private void Update() {
        // A click order counts as reached within stoppingDistance + 1 of the clicked point.
        if (goingToClickedPos && Vector3.Distance(transform.position, targetPosition) < agent.stoppingDistance + 1f) {
            goingToClickedPos = false;
        }
        if (!goingToClickedPos) {//a move order to the clicked point goes first
            _action();
        }
        _animationAction();
        selectedObject.SetActive(selected);
        checkForClickedPosition();
        // Death either destroys the object or removes this component, so it runs once.
        if (lives < 1) {
            Death();
        }
    }

    public void Death() {
        Vector3 colPosition = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);
        SetWalkAudio(false);

        Vector3 point = transform.position;
        point.y += 2;
        // A random blood point, when there are any, replaces the spot 2 above the unit.
        if(_bloodPoints.Length >0) {
            int pointIndex = UnityEngine.Random.Range(0, _bloodPoints.Length);
            point = _bloodPoints[pointIndex].position;
        }
        if (_useBlood) {
            if (_bloodPrefab == null) {
                // Units without their own blood prefab bleed the shared red blood effect.
                GameFactory.CreateGameObject("Game/BloodRedDarker", point);
            } else {
                Instantiate(_bloodPrefab, point, transform.rotation);
            }
        }
        GameSounds.Instance.PlaySplatSounds(transform.position);
        // The ally check comes first, so an ally counts as an ally even when IsEnemy is true.
        if (IsAlly()) {
            GameModel.RegisterAllyTroopDeath(transform);
        }else if(IsEnemy()) {
            Manager.enemiesKilled++;
            GameModel.RegisterEnemyTroopDeath(transform);
        }else {
            GameModel.RegisterPlayerTroopDeath(transform);
        }
        // The ragdoll stands at the model's height, gets an explosive push after grenade damage,
        // and takes the unit's side and its random mesh and material indexes.
        if (_ragdollPrefab != null) {
            Vector3 ragdollPoint = transform.position;
            ragdollPoint.y = _animation.transform.position.y;
            GameObject ragDoll = Instantiate(_ragdollPrefab, ragdollPoint, transform.rotation);
            if(_grenadeDeath) {
                RagdollController controller = ragDoll.GetComponent<RagdollController>();
                if(controller != null) {
                    controller.AddExplosiveForce();
                }
            }
            UnitColors color = ragDoll.GetComponent<UnitColors>();
            if(color != null) {
                color.IsEnemy = IsEnemy();
            }
            if ( _setRandomSkinnedMesh != null) {
                SetRandomSkinnedMesh setRandomSk = ragDoll.GetComponent<SetRandomSkinnedMesh>();
                if ( setRandomSk != null) {
                    setRandomSk.SetSkinnedMesh( _setRandomSkinnedMesh.Index ); 
                }
            }if ( _setRandomMaterials != null) {
                SetRandomMaterial setRomMat = ragDoll.GetComponent<SetRandomMaterial>();
                if ( setRomMat!= null) {
                    setRomMat.SetMaterial(_setRandomMaterials.Index ); 
                }
            }
            Destroy(gameObject);
        }else {
            // Without a ragdoll and DEATH clip the object goes at once; otherwise the agent is
            // removed, the clip plays, the object is destroyed after 1 s, and this component is
            // removed so Update stops.
            if (DEATH == string.Empty) {
                Destroy(gameObject);
            } else {
                if(agent.isOnNavMesh) {
                    agent.Stop();
                }
                
                Destroy(agent);
                _animation.Play(DEATH);
                DestroyAfterTime destroyTimer = gameObject.AddComponent<DestroyAfterTime>();
                destroyTimer.TimerMax = 1f;
                Destroy(this);

            }
        }
        



    }

    /// <summary>
    /// Picks the nearest object with attackCastleTag; when none exists, castle and
    /// castleAttackPosition keep their earlier values.
    /// </summary>
    private void findClosestCastle() {
        GameObject[] castles = GameObject.FindGameObjectsWithTag(attackCastleTag);
        float dist = float.PositiveInfinity;


        for (int i = 0; i < castles.Length; i++) {
            if (Vector3.Distance(transform.position, castles[i].transform.position) < dist && castles[i] != null) {
                dist = Vector3.Distance(transform.position, castles[i].transform.position);
                castle = castles[i];
            }
        }
        if (castle != null) {
            castleAttackPosition = castle.transform.position;
        }
    }
    /// <summary>
    /// The first castle found is always taken, and a later one only when it is more than 15 closer;
    /// with distances 50 then 40 the first stays, with 50 then 30 the second wins.
    /// </summary>
    private void findClosestCastle2() {
        GameObject[] castles = GameObject.FindGameObjectsWithTag(attackCastleTag);
        float dist = float.PositiveInfinity;


        for (int i = 0; i < castles.Length; i++) {
            if (Vector3.Distance(transform.position, castles[i].transform.position) < dist - 15 && castles[i] != null) {
                dist = Vector3.Distance(transform.position, castles[i].transform.position);
                castle = castles[i];
            }
        }

        if (castle != null) {
            castleAttackPosition = castle.transform.position;
        }
    }
    private void findRandomCastle() {
        GameObject[] castles = GameObject.FindGameObjectsWithTag(attackCastleTag);

        if (castles.Length > 0) {
            int castleIndex = UnityEngine.Random.Range(0, castles.Length);
            castle = castles[castleIndex];
        }

        if (castle != null) {
            castleAttackPosition = castle.transform.position;
        }
    }


    /// <summary>
    /// Keeps the current cover while it lies within 2 of the unit; otherwise each nearer cover
    /// scanned replaces it, ending on the nearest one in GameModel.CrouchCoverList.
    /// </summary>
    private void findCurrentCover() {

        float dist = float.PositiveInfinity;
        List<CrouchCover> coverList = GameModel.CrouchCoverList;
        foreach (CrouchCover cover in coverList) {
            if (cover != null && Vector3.Distance(transform.position, cover.transform.position) < dist && cover != null) {
                dist = Vector3.Distance(transform.position, cover.transform.position);
                if (_currentCrouchCover == null || (_currentCrouchCover != null && Vector3.Distance(transform.position,   _currentCrouchCover.transform.position) > 2 )  ) {
                     _currentCrouchCover = cover;
                    _distCover = dist;
                }
            }
        }
    }
    private void checkForClickedPosition() {
        if (selected) {
            // Desktop uses the right button; when an object named "Mobile" exists, the left button
            // works in move mode only.
            if ((Input.GetMouseButtonDown(1) && !GameObject.Find("Mobile")) || (Input.GetMouseButtonDown(0) && GameObject.Find("Mobile") && Mobile.selectionModeMove)) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit)) {

                    // Only hits on an object tagged "Battle ground" give the order; it sets
                    // goingToClickedPos, which holds _action until Update sees the point reached.
                    if (hit.collider.gameObject.CompareTag("Battle ground")) {

                        agent.isStopped = false;
                        agent.speed = _startSpeed;
                        agent.SetDestination(hit.point);
                        CharacterManager.clickedPos = hit.point;

                        targetPosition = hit.point;
                        goingToClickedPos = true;

                        for (int i = 0; i < animators.Length; i++) {
                            animators[i].SetBool("Attacking", false);
                        }

                        CharacterManager.target.transform.position = hit.point;
                        CharacterManager.target.SetActive(true);
                    }
                }

            }
        }

    }
    /// <summary>
    /// Loops for the unit's life: when the first Animator is not attacking and the target is absent
    /// or not nearer than minAttackDistance, it stops, sets Spawning, and spreads skeletonAmount
    /// spawns over 4 seconds (3 skeletons come 1.33 s apart), then waits newSkeletonsWaitTime.
    /// </summary>
    private IEnumerator spawnSkeletons() {
        spawnEffect.Stop();
        while (true) {
            if (!animators[0].GetBool("Attacking") && 
                (currentTarget != null && Vector3.Distance( transform.position , currentTarget.transform.position) >= minAttackDistance
                || currentTarget == null)){

                wizardSpawns = true;
                agent.Stop();
                animators[0].SetBool("Spawning", true);
                yield return new WaitForSeconds(0.5F);
                spawnEffect.Play();
                for (int i = 0; i < skeletonAmount; i++) {
                    spawnSkeleton();
                    yield return new WaitForSeconds(4F / skeletonAmount);
                }
                spawnEffect.Stop();
                yield return new WaitForSeconds(0.5F);
                wizardSpawns = false;
                animators[0].SetBool("Spawning", false);
            }
            yield return new WaitForSeconds(newSkeletonsWaitTime);
        }
    }
    /// <summary>
    /// The new unit is scaled to 1.7, joins GameModel on its summoner's side, and is sent to attack
    /// after 0.1 s.
    /// </summary>
    private void spawnSkeleton() {
        Vector3 point = _skeletonSpawnPos.position;
        GameObject newSkeleton = Instantiate(skeleton, point, Quaternion.identity);
        float scale = 1.7f;
        newSkeleton.transform.localScale = new Vector3(scale, scale, scale);

        if (IsEnemy()) {
            GameModel.AddZombieTroop(newSkeleton.transform);
        } else {
            GameModel.AddPlayerTroop(newSkeleton.transform, false, false);
        }
        newSkeleton.GetComponent<Character>().DelayedAttackStart();
        if (IsEnemy()) {
            newSkeleton.GetComponent<Character>().SetIsEnemy();
        }
    }
}
