// The host's part (what the scene file holds): the Game scene (the battle) and the unit button prefab,
// with the objects, serialized fields and button listeners that their scripts read. Art is a blank
// placeholder. The player's side is on the left (x < 0), the enemy's on the right.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host;

public static class GameScene
{
	// The unit types offered, five to a tab, in troops order after troop 0, the gold miner (so 6 is the robot, 7 the wizard).
	static readonly string[] Units = ("Default Random AlienA AlienC AlienB MechDarkA AlienD DarkMechLightA DarkMechLightB DarkTankM3A3 " +
		"DarkMechLightC DarkMechLightD DarkMechLightE DarkTankDrone DarkTankDroneS DarkTankSpiderA DarkTankMissiles DarkTankHumvee " +
		"DarkTankHumveeB MechDarkB MechDarkC MechDarkD EnemyLightTower EnemyHeavyTower").Split(' ');
	static readonly string[] Tabs = { "Melee", "Pistol", "Projectile", "Rifle", "Misc" };
	static readonly int[] TabLevels = { 0, 3, 5, 10, 12 };

	public static void Register()
	{
		Engine.RegisterScene("Game", Build);
		Engine.RegisterPrefab("Host/UnitButton", UnitButton);
		Engine.RegisterPrefab("Host/NewUnitEffect", () => Add<DestroyAfterTime>(new GameObject("NewUnitEffect", typeof(ParticleSystem)), "TimerMax", 1).gameObject);
	}

	// The button CharacterManager makes for each unit type: price, build slider and queue badge.
	static GameObject UnitButton()
	{
		var b = Button("UnitButton", null, null);
		b.gameObject.AddComponent<RectTransform>();
		b.gameObject.AddComponent<Outline>();
		Text("Price", b.transform);
		var slider = Obj("BuildSlider", b.transform).AddComponent<Slider>();
		Add<CharacterBuildSliderProgress>(slider.gameObject, "_slider", slider);
		var queue = Obj("BuildQueue", b.transform);
		Add<buttonStats>(b.gameObject, "BuildQueueVisuals", queue, "BuildQueueText", Text("QueueCount", queue.transform));
		return b.gameObject;
	}

	static Transform At(string name, Transform parent, float x, float z = 0, string tag = null)
	{
		var go = Obj(name, parent, tag);
		go.transform.position = new Vector3(x, 0, z);
		return go.transform;
	}

	static SoundsGroup Group(string name, Transform parent)
	{
		var a = Source(name, parent);
		return Add<SoundsGroup>(a.gameObject, "_soundClips", new[] { a.clip }, "_audioSource", new[] { a });
	}

	static void Build()
	{
		// Started without the map (--scene Game): its first mission, as the map would set it.
		if (GameModel.LocationInfo == null)
		{
			LocationMissionRegistry.Init();
			GameModel.LocationInfo = LocationMissionRegistry.GetLocationInfo(0, 0);
		}
		// The army colours first, then GameController, so that its Start (GameModel.InitGame, the enemy colour) runs before the others'.
		var colors = new Material[MapScenes.Colors];
		var sabers = new Sprite[MapScenes.Colors];
		for (int i = 0; i < colors.Length; i++)
		{
			colors[i] = new Material { name = "Color" + i };
			sabers[i] = new Sprite { name = "Saber" + i };
		}
		Add<MaterialsSettings>(Obj("MaterialsSettings"), "Materials", colors, "LightSaberSprites", sabers);
		var game = Obj("GameController").AddComponent<GameController>();
		var characters = Obj("CharacterManager").AddComponent<CharacterManager>();
		// Camera rig: Inertia drags the rig, PinchZoom sets the camera's height, CameraAspect its start.
		var rig = Obj("CameraRig");
		var camera = MapScenes.MainCamera(Vector3.zero);
		camera.transform.SetParent(rig.transform, false);
		camera.gameObject.AddComponent<AudioListener>();
		Add<CameraAspect>(rig);
		Add<CreateMusic>(camera.gameObject);

		// Castles, gates (the enemy's is where EnemySpawner's troops appear) and camera bounds.
		var player = At("PlayerCastle", null, -150);
		Add<PlayerCastleVisuals>(player.gameObject, "GatePosPlayer", At("Gate", player, -130));
		Add<Castle>(Obj("Castle", player, "Player Castle"), "lives", 1000);
		var enemy = At("EnemyCastle", null, 150);
		Add<EnemyCastleVisuals>(enemy.gameObject);
		var house = Obj("House", enemy).AddComponent<SpriteRenderer>();
		Add<SetEnemyHouseGameImage>(house.gameObject, "_spriteRenderer", house);
		At("EnemyGate", enemy, 130, 0, "Enemy spawn position");
		Add<Castle>(Obj("Castle", enemy, "Enemy Castle"), "lives", 1000, "_victoryOnDestroy", true);
		var inertia = Add<Inertia>(camera.gameObject, "refObject", rig.transform, "_minXPos", At("CameraMinX", player, -120),
			"_maxXPos", At("CameraMaxX", enemy, 130), "_minZPos", At("CameraMinZ", null, 0, -120), "_maxZPos", At("CameraMaxZ", null, 0, 0), "lerpSpeed", 1f);
		var moveCamera = Add<MoveCamera>(camera.gameObject, "_root", rig.transform, "inertia", inertia);

		// The ground that taps and move orders hit (its top just under y = 0), scenery and light.
		var ground = Obj("BattleGround", null, "Battle ground");
		Add<BoxCollider>(ground, "center", new Vector3(0, -1.5f, 0), "size", new Vector3(600, 2, 400));
		var terrain = Obj("Terrain");
		var groundRenderer = Obj("Ground", terrain.transform).AddComponent<MeshRenderer>();
		Add<TerrainVisuals>(terrain, "_groundMaterials", new[] { new Material { name = "Ground" } }, "_terrainRenderers", new[] { groundRenderer });
		Obj("Directional Light").AddComponent<Light>();
		Add<AmbientLightSettings>(Obj("AmbientLight"), "lightDirectionalColor", new Color(1f, 0.95f, 0.85f), "lightDirectionalIntensity", 0.8f);
		var visuals = Obj("SceneVisuals");
		Add<SceneVisuals>(visuals);
		Add<SetFogNBackground>(visuals);
		Add<GoldField>(At("GoldField", null, -125, 40).gameObject);
		var ally = At("AllySpawnPoint", null, -135, -30);
		At("AllySpawn", ally, -135, -30);
		Add<AllySpawnPoint>(ally.gameObject);
		Add<EnemySpawner>(Obj("EnemySpawner"), "_unitTypes", new[] { "Default", "Random" });
		Obj("target");

		// Sounds (the music is the Music prefab, with its GameMusic, that CreateMusic puts under the camera).
		var sounds = Obj("GameSounds").transform;
		var fields = new List<object>();
		foreach (var n in "_buttonSound _robotReadySound _goblinReadySound _wizardReadySound".Split(' '))
			fields.AddRange(new object[] { n, Source(n.Substring(1), sounds) });
		foreach (var n in ("_soldierReadySound _cyberReadySound _winSounds _swordSounds _splatSounds _battleStartSound _rifleSounds " +
			"_lazerRifleounds _pistolASounds _pistolBSounds _AK47Sounds _AKSUSounds _M249Sounds _MAC10Sounds _MP5KSounds _ShotgunASounds " +
			"_ShotgunBSounds _SVDSounds _M4Sounds _grenadeSounds _explosion _rocketLaunch _dryFire _reload _sniperRifle _treeBreakSounds").Split(' '))
			fields.AddRange(new object[] { n, Group(n.Substring(1), sounds) });
		var attack = new SoundsGroup[4];
		for (int i = 0; i < attack.Length; i++) attack[i] = Group("AttackSounds" + i, sounds);
		fields.AddRange(new object[] { "_attackSounds", attack });
		Add<GameSounds>(sounds.gameObject, fields.ToArray());

		// App services.
		var fps = Add<HUDFPS>(Obj("HUDFPS"));
		Add<AdaptiveTimeScale>(fps.gameObject, "_fps", fps);
		Add<InterstitialIntegration>(Obj("Ads"));

		// UI.
		var ui = Obj("Canvas");
		ui.AddComponent<Canvas>();
		var u = ui.transform;
		Obj("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
		var gold = Text("gold text", u);
		Text("added gold text", u);
		Text("gold warning", u, "Not enough gold!");
		var mission = Text("Mission", u);
		Button("Character selection button", u, characters.selectCharacters);
		Obj("Loading bar", u);
		Button("Bomb button", u, characters.placeBomb);
		Obj("Bomb range", u);
		Add<Mobile>(Obj("Mobile", u));
		var fpsText = Text("FPS", u);
		Add<FPSCounter>(fpsText.gameObject, "_textFps", fpsText);

		var setup = Obj("GameUI", u);
		Obj("Character buttons", setup.transform);
		Button("Play", setup.transform, game.OnBattlePlay);
		Button("Clear", setup.transform, game.ClearPlayerCharacters);
		var zoom = Obj("ZoomScrollbar", u).AddComponent<Scrollbar>();
		var battle = Obj("BattleUI", u, null, false);
		Button("Pause", battle.transform, game.OnButtonPause);
		Button("Win", battle.transform, game.OnButtonWin);
		var pause = Panel("PauseUI", u, false);
		Button("Resume", pause.transform, game.OnButtonResume);
		Button("Restart", pause.transform, game.OnRestart);
		Button("Reload", pause.transform, game.OnButtonReload);
		var victory = Panel("VictoryUI", u, false);
		Text("VictoryText", victory.transform, "Victory!");
		var stars = new GameObject[3];
		for (int i = 0; i < 3; i++) stars[i] = Panel("Star" + (i + 1), victory.transform);
		Add<VictoryStars>(victory, "_stars", stars);
		var lost = Panel("LostUI", u, false);
		Text("LostText", lost.transform, "You lost!");
		var overlay = Panel("LoadingOverlay", u);
		Add<DeactivateAfterTime>(overlay, "_deactivateTime", 0.5f);
		var overlayTemp = Panel("LoadingTemp", u);
		Add<DeactivateAfterTime>(overlayTemp, "_deactivateTime", 0.5f);
		Add<GameUI>(ui, "_gameUI", setup, "_goldText", gold, "_victoryUI", victory, "_youLostUI", lost, "_battleUI", battle,
			"_pauseUI", pause, "_blackLoadingOverlay", overlay, "_blackLoadingTemp", overlayTemp, "_levelText", mission, "_zoomScrollBar", zoom.gameObject);

		// Attack / Defend.
		var actions = Obj("UnitActions", u);
		var attackButton = Button("Attack", actions.transform, null);
		var defendButton = Button("Defend", actions.transform, null);
		var unitActions = Add<UnitActionsButtons>(actions, "_colorSelected", Color.white, "_colorSelectable", new Color(1, 1, 1, 0.5f),
			"_imageAttack", attackButton.GetComponent<Image>(), "_imageDefense", defendButton.GetComponent<Image>(),
			"_buttonAttack", attackButton, "_buttonDefnse", defendButton, "_circleAttack", Obj("AttackCircle", attackButton.transform),
			"_circleDefense", Obj("DefendCircle", defendButton.transform), "_showUnitActionsBackground", Panel("UnitActionsBackground", actions.transform));
		attackButton.onClick.AddListener(unitActions.OnSelectAttack);
		defendButton.onClick.AddListener(unitActions.OnSelectDefense);

		// Unit choice: a tab button and panel for each kind, a ButtonSelectCharacter for each unit type.
		var place = Panel("PlaceHint", setup.transform);
		Text("PlaceText", place.transform, "Tap the field to place units");
		var placeTutorial = Add<PlaceTutorial>(Obj("PlaceTutorial"), "_visualsPlaceTutorial", place);
		var tabs = Obj("Tabs", setup.transform);
		var tabFields = new List<object>();
		System.Action[] setTab = null;
		var panels = new Transform[Tabs.Length];
		for (int t = 0; t < Tabs.Length; t++)
		{
			int tab = t;
			var button = Button(Tabs[t], tabs.transform, () => setTab[tab]());
			Add<EnableTabOnLevel>(button.gameObject, "_neededLevel", TabLevels[t]);
			panels[t] = Obj(Tabs[t] + "Units", setup.transform).transform;
			tabFields.AddRange(new object[] { "_units" + Tabs[t], panels[t].gameObject });
			if (t > 0 && t < 4) tabFields.AddRange(new object[] { "_squareNewTab" + Tabs[t], Panel("NewTab", button.transform, false) });
		}
		var s = Add<UnitsSelectTabs>(tabs, tabFields.ToArray());
		setTab = new System.Action[] { s.SetTabMelee, s.SetTabPistol, s.SetTabProjectile, s.SetTabRifle, s.SetTabMisc };
		var troops = new List<Troop> { new Troop { deployableTroops = Engine.Prefab("Host/GoldMiner"), troopCosts = 10, buttonImage = new Sprite { name = "GoldMiner" }, buildTime = 2 } };
		var unitButtons = new GameObject[Units.Length];
		var squares = new GameObject[Units.Length];
		var levels = new int[Units.Length];
		for (int i = 0; i < Units.Length; i++)
		{
			var prefab = Engine.Prefab("Units/" + Units[i]);
			var image = new Sprite { name = prefab.name };
			troops.Add(new Troop { deployableTroops = prefab, troopCosts = 10 + 5 * i, buttonImage = image, buildTime = 2 + i / 3 });
			levels[i] = TabLevels[i / 5] + i % 5 / 2;
			var button = Button(prefab.name, panels[i / 5], null);
			button.GetComponent<Image>().sprite = image;
			squares[i] = Panel("Selected", button.transform, false);
			var select = Add<ButtonSelectCharacter>(button.gameObject, "index", i + 1, "_neededLevel", levels[i], "_unitSelectSquare", squares[i],
				"_priceText", Text("Price", button.transform), "_unitImage", button.GetComponent<Image>(),
				"_weaponContainerUI", Add<WeaponContainerUI>(Obj("Weapon", button.transform)));
			button.onClick.AddListener(select.OnPress);
			button.onClick.AddListener(placeTutorial.Init);
			unitButtons[i] = button.gameObject;
		}
		// UnitsSelectUI takes the Button off a unit below its unlock level: 7 below ButtonSelectCharacter's, so only hidden ones lose it.
		Add<UnitsSelectUI>(setup, "_unitsButtons", unitButtons, "_unitsSelect", squares, "_unitUnlockLevel", levels.Select(l => l - 7), "_lockedSprite", new Sprite { name = "Locked" });

		Set(characters, "troops", troops, "button", Engine.Prefab("Host/UnitButton"),
			"newUnitEffect", Engine.Prefab("Host/NewUnitEffect"), "buttonHighlight", Color.yellow);
		var grid = At("FormationGrid", null, -100);
		Add<FormationButtonsVisuals>(grid.gameObject, "_characterManager", characters);
		Set(game, "_inertia", inertia, "_moveCamera", moveCamera);
		var pinchZoom = Add<PinchZoom>(rig, "_slider", zoom);
		zoom.onValueChanged.AddListener(_ => pinchZoom.OnSliderChanged());

		// Notification ("add some units first") and privacy banner.
		var note = Obj("Notification", u);
		var window = Panel("NotificationWindow", note.transform);
		var notification = Add<NotificationUI>(note, "_window", window, "_text", Text("NotificationText", window.transform));
		Button("OK", window.transform, notification.OnButtonOk);
		var privacy = Panel("PrivacyPolicy", u);
		Button("ClosePrivacy", privacy.transform, Add<PrivacyPolicy>(privacy).ClosePolicyBannerGUI);

		// First-mission tutorial.
		var tutorialPanel = Panel("TutorialPanel", u);
		Add<TutorialController>(Obj("TutorialController"), "_tutorialText", Text("TutorialText", tutorialPanel.transform),
			"_tutorialTextPanel", tutorialPanel, "_castleIcons", Panel("CastleIcons", u), "_arrowGoldMiner", Panel("ArrowGoldMiner", u),
			"_arrowSoldier", Panel("ArrowSoldier", u), "_gameUI", setup, "_arrowSwipeR", Panel("ArrowSwipeRight", u),
			"_arrowSwipeL", Panel("ArrowSwipeLeft", u), "_unitActions", actions, "_arrowAttack", Panel("ArrowAttack", u));
	}
}
