// The host's part (what the project's Resources folder holds): the prefabs that the Game scene's code
// loads by path. Units (Units/<UnitTypes name>: tanks and mechs with the tank classes, the others with
// Character and its archer), the ally tank, the ejecting pilots, the enemy armies, projectiles, effects,
// formation buttons, gold, obstacle generators, music and the victory sound. Art is a blank placeholder;
// an effect is an object that destroys itself. Objects made while a prefab is built are assets too.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Host;

public static class Prefabs
{
	public static void Register()
	{
		foreach (UnitTypes t in Enum.GetValues(typeof(UnitTypes)))
			if (t != UnitTypes.None) Reg("Units/" + t, () => Unit(t));
		Reg("Enemy/AITank/AISmallTankV3TROOP_2", () => Infantry("AISmallTankV3TROOP_2", UnitTypes.Default, 200, 8, 45, Shot("Shell", 10, 25, 2), "IsTank", true, "_ragdollPrefab", Fx("Wreck", 0)));
		Reg("Units/SoldierPistolBEjecting", () => Ejecting(false));
		Reg("Units/SoldierPistolBEjectingEnemy", () => Ejecting(true));
		for (int i = 0; i <= 28; i++) { int level = i; Reg("EnemyArmies/EnemyArmyLevel" + level, () => Army(level)); }
		foreach (BackgroundTypes b in Enum.GetValues(typeof(BackgroundTypes))) Reg("Game/ObstaclesGenerator" + b, () => Obstacles(b));
		foreach (var n in new[] { "Explosion", "Explosion2", "Explosion2Air", "Explosion3", "Explosion4", "Explosion4L", "BloodRedDarker" })
			Reg("Game/" + n, () => Fx(n, 2));
		Reg("Game/GrenadeExplosive2", () => Grenade("GrenadeExplosive2", true));
		Reg("Game/GrenadeExplosive2Electric", () => Grenade("GrenadeExplosive2Electric", false));
		Reg("Game/ShootStreak", () =>
		{
			var go = Obj("ShootStreak");
			var grenades = new GameObject[3];
			for (int i = 0; i < 3; i++) grenades[i] = Grenade("Grenade" + i, true, go.transform, new Vector3(0, 0, i * 6 - 6));
			Add<GrenadeGroup>(go, "_grenades", grenades);
			return go;
		});
		Reg("Game/EnergyBall", () =>
		{
			var go = Obj("EnergyBall");
			Add<EnergyBall>(go);
			Particles("Glow", go.transform);
			return go;
		});
		Reg("Game/FormationButton", () =>
		{
			var go = Obj("FormationButton");
			Add<BoxCollider>(go, "size", new Vector3(10, 0.5f, 10));
			Add<FormationButton>(go);
			return go;
		});
		Reg("Game/Gold/Gold0", () => Obj("Gold0", null, "Gold"));
		Reg("Host/GoldMiner", Miner);
		Reg("Music/Music", () =>
		{
			var go = Sound("Music", 120, true);
			Add<GameMusic>(go, "_audio", go.GetComponent<AudioSource>());
			Add<DontDestroyOnLoad>(go);
			return go;
		});
		Reg("VictorySound", () =>
		{
			var go = Sound("VictorySound", 3, false);
			Add<DestroyAfterTime>(go, "TimerMax", 4f);
			return go;
		});
	}

	static void Reg(string path, Func<GameObject> build) => Engine.RegisterPrefab(path, build);

	// The class that fits each unit's name, with its lives, speed and attack range (wide for the classes
	// that flank far to the side of their target).
	static GameObject Unit(UnitTypes t) => t switch
	{
		UnitTypes.Random => Infantry("Archer", t, 25, 10, 45, Shot("Arrow", 5, 20, 1)),
		UnitTypes.Default => Infantry("Soldier", t, 30, 9, 35, Shot("Bullet", 6, 20, 1), "_canThrowGrenade", true),
		UnitTypes.MechDarkA => Tank<TankCharacterAnimated>(t, 220, 7, 50),
		UnitTypes.MechDarkB => Tank<TankCharacterAnimated>(t, 300, 6, 60),
		UnitTypes.MechDarkC => Tank<TankCharacterMissilesAnimated>(t, 260, 7, 100, 2),
		UnitTypes.MechDarkD => Tank<TankCharacterMissilesAnimated>(t, 340, 6, 110, 4),
		UnitTypes.DarkMechLightA => Tank<TankCharacterNoTurret>(t, 120, 10, 35),
		UnitTypes.DarkMechLightB => Tank<TankCharacterNoTurret>(t, 150, 9, 40),
		UnitTypes.DarkMechLightC => Tank<TankCharacterMultipleFirePos>(t, 140, 9, 50),
		UnitTypes.DarkMechLightD => Tank<TankCharacterMultipleFirePos>(t, 170, 8, 55, 2),
		UnitTypes.DarkMechLightE => Tank<TankCharacterAnimated>(t, 130, 10, 45),
		UnitTypes.DarkTankDrone => Tank<TankCharacter>(t, 100, 12, 100),
		UnitTypes.DarkTankDroneS => Tank<TankCharacter>(t, 80, 14, 90),
		UnitTypes.DarkTankSpiderA => Tank<TankCharacterAnimated>(t, 180, 8, 50),
		UnitTypes.DarkTankMissiles => Tank<TankCharacterMissiles>(t, 200, 8, 55, 2),
		UnitTypes.DarkTankHumvee => Tank<TankCharacterHumvee>(t, 150, 12, 110),
		UnitTypes.DarkTankHumveeB => Tank<TankCharacterHumvee>(t, 180, 11, 120),
		UnitTypes.DarkTankM3A3 => Tank<TankCharacter>(t, 320, 7, 120),
		UnitTypes.EnemyLightTower => Tank<TurretCharacter>(t, 250, 0, 60),
		UnitTypes.EnemyHeavyTower => Tank<TurretCharacter>(t, 400, 0, 80),
		// Spikes that spin while it attacks, and a wider agent then.
		UnitTypes.AlienA => Alien(t, 45, 11, 8, c =>
		{
			var spikes = Obj("Spikes", c.transform);
			Add<SpikesRotateOnAttack>(spikes, "_direction", new Vector3(0, 720, 0), "_character", c,
				"_audioSource", Add<AudioSource>(spikes, "clip", new AudioClip { name = "Spikes", length = 1 }, "loop", true, "volume", 0f));
			Add<SetAgentRadiusOnAttack>(c.gameObject, "_agent", c.agent, "_character", c);
		}),
		UnitTypes.AlienB => Alien(t, 35, 9, 30, c => Add<ShootEnergyBall>(Obj("Hand", c.transform, new Vector3(0, 4, 1)), "_character", c)),
		UnitTypes.AlienC => Alien(t, 30, 13, 5, c => Add<ExplodeNearEnemy>(c.gameObject, "_character", c, "_explosion", Engine.Prefab("Game/Explosion3"))),
		// A wizard: it calls up small aliens, and its Animator keeps the Attacking and Spawning bools.
		UnitTypes.AlienD => Alien(t, 50, 8, 35, c =>
		{
			Set(c, "wizard", true, "skeleton", Alien(UnitTypes.AlienA, 10, 12, 5, null), "skeletonAmount", 3, "newSkeletonsWaitTime", 10f,
				"spawnEffect", Particles("SpawnEffect", c.transform), "_skeletonSpawnPos", Point("SkeletonSpawnPos", c.transform, 0, 0, 4));
			var animator = Obj("Rig", c.transform).AddComponent<Animator>();
			animator.AddClip(Clip("Idle", 1, true, null), "Idle");
			animator.AddClip(Clip("Spawn", 1, true, null), "Spawn");
			animator.AddTransition("Spawning", true, "Spawn");
			animator.AddTransition("Spawning", false, "Idle");
		}),
		_ => null
	};

	// What every unit has: its agent, the trigger collider that projectiles and rams meet, a kinematic
	// Rigidbody (trigger messages need one), and a model whose renderer UnitColors paints.
	static GameObject Body(string name, float speed, out NavMeshAgent agent, out GameObject model)
	{
		var go = Obj(name);
		agent = Add<NavMeshAgent>(go, "speed", speed, "stoppingDistance", 2f);
		Add<SphereCollider>(go, "isTrigger", true, "radius", 2.4f, "center", new Vector3(0, 2, 0));
		Add<Rigidbody>(go, "isKinematic", true);
		model = Obj("Model", go.transform);
		Add<UnitColors>(go, "_renderers", new Renderer[] { model.AddComponent<MeshRenderer>() });
		return go;
	}

	// A tank or mech of class T, the tank classes sharing most of their fields: the turret that AISmoothLookAT
	// turns to the target, the points it checks sight, front and fire from, its particles and its wreck, and
	// what each class adds (clips, missile launchers, fire positions and extra turrets, firing area).
	static GameObject Tank<T>(UnitTypes type, float lives, float speed, float radius, int guns = 0) where T : BaseCharacter
	{
		var go = Body(type.ToString(), speed, out var agent, out var model);
		var turret = Point("Turret", go.transform, 0, 3, 0);
		var rigidbody = go.GetComponent<Rigidbody>();
		BaseCharacter unit = Add<T>(go, "UnitType", type, "lives", lives, "agent", agent, "IsTank", true, "AttackRadius", radius,
			"_raycastPoint", Point("RaycastPoint", go.transform, 0, 6, 0), "FrontPoint", Point("FrontPoint", go.transform, 0, 0, 8),
			"FiringParticles", Particles("FiringParticles", turret), "DamageParticles", Particles("DamageParticles", go.transform),
			"DestoyedPrefab", Fx("Wreck", 0), "Turret", turret, "rigidbody", rigidbody);
		if (!(unit is TankCharacterNoTurret))
			Set(unit, "TurretAI", Add<AISmoothLookAT>(turret.gameObject, "looker", Point("Looker", go.transform, 0, 3, 0), "Xsmoothlooker", turret));
		if (!(unit is TankCharacterMultipleFirePos)) Set(unit, "FiringPos", Point("FiringPos", turret, 0, 0, 4));
		if (unit is TankCharacterAnimated || unit is TankCharacterMissilesAnimated)
			Set(unit, "_rigidbody", rigidbody, "_animation", Clips(model, ("Idle", 1, true, null), ("moving_loop", 1, true, null), ("attack1", 1, false, "OnShoot")));
		if (unit is TankCharacterMissilesAnimated) Add<ShootTankAnimationEvent>(model, "_archer", unit);
		if (unit is TankCharacterMissiles || unit is TankCharacterMissilesAnimated) Set(unit, "_missileContainers", Launchers(turret, guns));
		if (unit is TankCharacterMultipleFirePos)
			Set(unit, "_firingPosArray", new[] { Point("FiringPosL", turret, -1.5f, 0, 4), Point("FiringPosR", turret, 1.5f, 0, 4) },
				"_additionalTurrets", Turrets(turret, guns));
		if (unit is TankCharacterNoTurret || unit is TurretCharacter) Set(unit, "minAttackDistance", radius);
		if (unit is TankCharacterNoTurret) Set(unit, "FiringArea", Point("FiringArea", go.transform, 0, 0, 15));
		// Tracks that scroll and wheels that turn while it drives, in the fields its class has.
		if (unit is TankCharacter || unit is TankCharacterAnimated || unit is TankCharacterMissiles)
			Set(unit, "_scrollingUVsAll", Add<scrollinguvs.TankAllScrollingUVs>(go, "_uvs", new[] { Track("TrackA", go), Track("TrackB", go) }));
		if (unit is TankCharacterHumvee || unit is TankCharacterMissilesAnimated || unit is TankCharacterMultipleFirePos)
			Set(unit, "_scrollingUVsA", Track("TrackA", go), "_scrollingUVsB", Track("TrackB", go));
		if (unit is TankCharacterNoTurret || unit is TurretCharacter) Set(unit, "_scrollingUVs", Track("Track", go));
		if (unit is TankCharacter || unit is TankCharacterAnimated || unit is TankCharacterHumvee || unit is TurretCharacter)
		{
			var wheels = Add<TankRotatingWheels>(go, "_wheels", new[] { Point("WheelA", go.transform, -2, 1, 2), Point("WheelB", go.transform, 2, 1, 2) },
				"_rotateSpeed", new Vector3(360, 0, 0), "enabled", false);
			Set(unit, unit is TankCharacterHumvee || unit is TurretCharacter ? "_tankRotatingWheels" : "_rotatingWheels", wheels);
		}
		return go;
	}

	static scrollinguvs.ScrollingUVs Track(string name, GameObject tank)
	{
		var track = Obj(name, tank.transform);
		Add<MeshRenderer>(track, "sharedMaterial", new Material { name = "Track" });
		return Add<scrollinguvs.ScrollingUVs>(track);
	}

	// Missile launchers on the turret: the missile seen while loaded, the launch point (tilted up, so that a
	// missile carries some 50 units), the launch flame and the missile.
	static TankMissileContainer[] Launchers(Transform turret, int count)
	{
		var missile = Shot("Missile", 10, 20, 2);
		var launchers = new TankMissileContainer[count];
		for (int i = 0; i < count; i++)
		{
			var l = Point("Launcher" + i, turret, i % 2 * 3 - 1.5f, 1.5f + i / 2, 0);
			var launch = Point("LaunchPoint", l, 0, 0, 2);
			launch.localEulerAngles = new Vector3(-15, 0, 0);
			launchers[i] = Add<TankMissileContainer>(l.gameObject, "_stationaryMissileRenderer", Obj("Missile", l).AddComponent<MeshRenderer>(),
				"_launchPoint", launch, "_missilePrefab", missile, "_firingParticles", Obj("Flame", l), "_timerMax", 6f);
		}
		return launchers;
	}

	// Extra guns beside the turret, each turning to the target on its own and firing a grenade at it.
	static AdditionalTurret[] Turrets(Transform turret, int count)
	{
		var turrets = new AdditionalTurret[count];
		for (int i = 0; i < count; i++)
		{
			var t = Point("AdditionalTurret" + i, turret, i % 2 * 4 - 2, 1, -1);
			turrets[i] = Add<AdditionalTurret>(t.gameObject, "_aiLookAt", Add<AISmoothLookAT>(t.gameObject, "looker", t, "Xsmoothlooker", t),
				"_frontPoint", Point("FrontPoint", t, 0, 0, 2), "_muzzleFlash", Particles("MuzzleFlash", t));
		}
		return turrets;
	}

	// An infantry unit (Character) with its shooter (archer): the Health/Healthbar, "selected object" and
	// "dust" children that Character finds by name, a model whose Animation plays Idle, Running, the looping
	// Attacking clip (its OnShoot event fires an arrow and the attack sound) and ThrowGrenade, the
	// muzzle particles, the points it checks sight and shoots from, its arrow, grenade and body left on death.
	// Its damage: the lives a second that it takes from the opponent it attacks.
	static GameObject Infantry(string name, UnitTypes type, float lives, float speed, float range, GameObject arrow, params object[] more)
	{
		var go = Body(name, speed, out var agent, out var model);
		var health = Obj("Health", go.transform, new Vector3(0, 6, 0));
		Obj("Healthbar", health.transform).AddComponent<Slider>();
		Add<SpriteRenderer>(Obj("selected object", go.transform), "sprite", new Sprite { name = "SelectionMarker" });
		Particles("dust", go.transform);
		var muzzle = new[] { Particles("Muzzle", model.transform) };
		var animation = Clips(model, ("Idle", 1, true, null), ("Running", 0.8f, true, null), ("Attacking", 1, true, "OnShoot"),
			("ThrowGrenade", 1.2f, false, null));
		var c = Add<Character>(go, "UnitType", type, "lives", lives, "agent", agent, "minAttackDistance", range, "damage", 1f, "_animation", animation,
			"_particles", muzzle, "_raycastPoint", Point("RaycastPoint", go.transform, 0, 6, 0), "_ragdollPrefab", Ragdoll());
		var shooter = Add<archer>(go, "_character", c, "_arrowPrefab", arrow, "_shootPoint", Point("ShootPoint", model.transform, 0, 4, 1.5f),
			"_grenadePrefab", Add<Rigidbody>(Grenade("Grenade", true)).gameObject, "_shootParticles", muzzle);
		Set(c, "_archer", shooter);
		Set(c, more);
		Add<ShootArrowAnimationEvent>(model, "_archer", shooter);
		Add<AttackSoundAnimationEvent>(model, "_character", c);
		return go;
	}

	// The gold miner (troop 0): it fills its bucket at a Gold with the swings of its pick (each swing's event
	// sounds it), then brings the gold to the gate.
	static GameObject Miner()
	{
		var go = Infantry("GoldMiner", UnitTypes.Default, 25, 9, 5, Shot("Bullet", 6, 20, 1));
		var bucket = Obj("Bucket", go.transform);
		var pick = Add<AudioSource>(go, "clip", new AudioClip { name = "Pick", length = 0.3f });
		Set(go.GetComponent<Character>(), "_goldCollector", true, "addGold", 15,
			"_animation", Clips(go, ("Idle", 1, true, null), ("Running", 0.8f, true, null), ("Attacking", 1, true, "OnGoldMinerAttack")),
			"_resourceBucket", Add<ResourceBucketVisuals>(bucket, "_fill", Obj("Gold", bucket.transform).transform, "_scaleFull", Vector3.one, "_posFull", Vector3.up),
			"_goldMiningSounds", Add<SoundsGroup>(go, "_soundClips", new[] { pick.clip }, "_audioSource", new[] { pick }));
		return go;
	}

	// An alien: it bleeds its own blood, and has its own attack parts.
	static GameObject Alien(UnitTypes type, float lives, float speed, float range, Action<Character> parts)
	{
		var go = Infantry(parts == null ? "AlienMinion" : type.ToString(), type, lives, speed, range, Shot("Spit", 4, 25, 1),
			"_bloodPrefab", Fx("AlienBlood", 2));
		parts?.Invoke(go.GetComponent<Character>());
		return go;
	}

	// A pilot thrown out of a destroyed mech: it flies up on its Rigidbody with flame particles, then lands as
	// a pistol soldier of its side.
	static GameObject Ejecting(bool enemy)
	{
		var go = Obj("SoldierPistolBEjecting" + (enemy ? "Enemy" : ""));
		var flame = Obj("Flame", go.transform);
		var soldier = Infantry("SoldierPistolB", UnitTypes.Default, 20, 9, 30, Shot("PistolBullet", 5, 15, 1), "_isEnemy", enemy);
		if (enemy) soldier.tag = "Enemy";
		soldier.GetComponent<UnitColors>().IsEnemy = enemy;
		Add<SoldierEjecting>(go, "_rigidbody", Add<Rigidbody>(go, "mass", 15f), "_flame", flame, "_particles", new[] { Particles("Smoke", flame.transform) },
			"_soldierprefab", soldier);
		return go;
	}

	// A projectile (Arrow): it flies on its Rigidbody and explodes on a trigger, the floor or its fuse, with a hit
	// effect and splash damage to the other side.
	static GameObject Shot(string name, float radius, float amount, float baseDamage)
	{
		var go = Obj(name);
		Add<Rigidbody>(go);
		Add<SphereCollider>(go, "isTrigger", true, "radius", 0.3f);
		Add<Arrow>(go, "_destroyOnEnemyCollision", true, "_hitFx", Fx(name + "Hit", 1), "_splashDamage", true,
			"_splashDamageRadius", radius, "_splashDamageAmount", amount, "_baseDamage", baseDamage);
		return go;
	}

	static GameObject Grenade(string name, bool explosionSound, Transform parent = null, Vector3 at = default) =>
		Add<Grenade>(Obj(name, parent, at), "_playExplSound", explosionSound).gameObject;

	// A body left by a death, thrown by a grenade (RagdollController), in its side's colours, for a while.
	static GameObject Ragdoll()
	{
		var go = Obj("Ragdoll");
		Add<RagdollController>(go, "_forceAddPoint", Add<Rigidbody>(go, "mass", 80f));
		Add<UnitColors>(go);
		Add<DestroyAfterTime>(go, "TimerMax", 3f);
		return go;
	}

	// An enemy army: EnemySpawnPoints facing the player, two at level 0 and one more every third level, in
	// ranks of four 15 apart; each names the plain unit type, and the game picks the unit it spawns.
	static GameObject Army(int level)
	{
		var go = Obj("EnemyArmyLevel" + level);
		for (int i = 0; i < 2 + level / 3; i++)
		{
			var point = Point("SpawnPoint" + i, go.transform, i / 4 * 15, 0, i % 4 * 15 - 22.5f);
			point.localEulerAngles = new Vector3(0, 270, 0);
			Add<EnemySpawnPoint>(point.gameObject, "_unitType", UnitTypes.Default);
		}
		return go;
	}

	// The scenery generator of a background type (ObstacleGeneratorRoot and ObstaclesGenerator on the root,
	// which stays across scene loads) with two blank obstacles to scatter; Empty has none.
	static GameObject Obstacles(BackgroundTypes type)
	{
		var go = Obj("ObstaclesGenerator" + type);
		Add<ObstacleGeneratorRoot>(go, "BackgroundType", type);
		bool empty = type == BackgroundTypes.Empty;
		Add<ObstaclesGenerator>(go, "_obstaclesPrefabs", empty ? new GameObject[0] : new[] { Obj(type + "A"), Obj(type + "B") },
			"Count", empty ? 0 : 30, "_backAlgo", !empty);
		return go;
	}

	// An effect: particles that destroy themselves after some seconds (0: they stay, as a wreck does).
	static GameObject Fx(string name, float seconds)
	{
		var go = Obj(name);
		go.AddComponent<ParticleSystem>();
		if (seconds > 0) Add<DestroyAfterTime>(go, "TimerMax", seconds);
		return go;
	}

	// A sound that plays as it appears (its AudioSource plays on awake).
	static GameObject Sound(string name, float length, bool loop)
	{
		var go = Obj(name);
		Add<AudioSource>(go, "clip", new AudioClip { name = name, length = length }, "loop", loop, "volume", 0.4f, "playOnAwake", true);
		return go;
	}

	static Transform Point(string name, Transform parent, float x, float y, float z) => Obj(name, parent, new Vector3(x, y, z)).transform;

	static ParticleSystem Particles(string name, Transform parent) => Obj(name, parent).AddComponent<ParticleSystem>();

	static AnimationClip Clip(string name, float length, bool loop, string eventMethod)
	{
		var clip = new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
		if (eventMethod != null) clip.events.Add(new AnimationEvent { time = length / 2, functionName = eventMethod });
		return clip;
	}

	// An Animation with these clips (name, length, looping, the method its event calls halfway); the first is
	// its clip.
	static Animation Clips(GameObject go, params (string name, float length, bool loop, string eventMethod)[] clips)
	{
		var animation = go.AddComponent<Animation>();
		foreach (var c in clips) animation.AddClip(Clip(c.name, c.length, c.loop, c.eventMethod), c.name);
		return animation;
	}

}
