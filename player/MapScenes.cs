// The host's part (what the scene and prefab files hold): the Map, CharacterCustomization, Empty and
// Outro scenes and the map's prefabs, with the objects, serialized fields and button listeners that
// their scripts read. Art is a blank placeholder.
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Host;

public static class MapScenes
{
	public const int Colors = 6; // colour swatches, one for each of MaterialsSettings.Materials

	public static void Register()
	{
		Engine.RegisterScene("Map", Map);
		Engine.RegisterScene("CharacterCustomization", CharacterCustomization);
		Engine.RegisterScene("Empty", () => Add<LoadLevelGame>(Obj("LoadLevelGame")));
		Engine.RegisterScene("Outro0", () => Outro("Outro1"));
		Engine.RegisterScene("Outro1", () => Outro("Map"));
		for (int z = 0; z < 4; z++)
		{
			int zone = z;
			Engine.RegisterPrefab("MenuMap/ZonesNewUI/MapZone" + z, () => Zone(zone));
		}
		Engine.RegisterPrefab("FullScreenObjectiveUI", () => ObjectivesOld("FullScreenObjectiveUI", null).gameObject);
	}

	public static Camera MainCamera(Vector3 position)
	{
		var go = Obj("Main Camera", null, "MainCamera");
		go.transform.position = position;
		return go.AddComponent<Camera>();
	}

	public static TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
	{
		var t = Obj(name, parent).AddComponent<TextMeshProUGUI>();
		t.text = text;
		return t;
	}

	// An Animator with the states that the scripts play.
	static Animator Animator(GameObject go, params string[] states)
	{
		var animator = go.AddComponent<Animator>();
		foreach (var state in states) animator.AddClip(new AnimationClip { name = state, length = 0.4f }, state);
		return animator;
	}

	// The older objectives panel (LocationObjectivesUIOnMap): objectives (with a start button on the map) or need-more-stars.
	static LocationObjectivesUIOnMap ObjectivesOld(string name, Transform parent, System.Action start = null)
	{
		var go = Obj(name, parent);
		var objectives = Panel("ObjectivesPanel", go.transform, false);
		if (start != null) Button("Start", objectives.transform, start);
		return Add<LocationObjectivesUIOnMap>(go, "_UIAnimator", Animator(go, "ObjectivesUIClose", "ObjectivesUIAppear"),
			"_objectivesUI", objectives, "_needMoreStarsUI", Panel("NeedMoreStarsPanel", go.transform, false));
	}

	static void Map()
	{
		var camera = MainCamera(new Vector3(0, 0, -10));
		var ui = Obj("Canvas").transform;
		MapScreenController map = null;

		// Before the controller, so that its Start (which hides the window) runs first.
		var note = Obj("NotificationWindow", ui);
		var window = Panel("Window", note.transform);
		var notification = Add<NotificationWindow>(note, "_notificationText", Tmp("NotificationText", window.transform), "_window", window);
		Button("OK", window.transform, notification.OnButtonOk);

		var zoneName = Tmp("ZoneName", ui);
		var stars = Tmp("Stars", ui);
		Button("PreviousZone", ui, () => map.OnButtonPreviousZone());
		Button("NextZone", ui, () => map.OnButtonNextZone());
		var zoneLocked = Panel("ZoneLocked", ui);
		var zoneLockedText = Tmp("ZoneLockedText", zoneLocked.transform);

		var old = ObjectivesOld("ObjectivesUIOld", ui, () => map.OnButtonStartMission());
		var objectives = Obj("ObjectivesUI", ui);
		var mission = Panel("MissionPanel", objectives.transform, false);
		var missionText = Tmp("MissionText", mission.transform);
		var icon = Obj("MissionIcon", mission.transform).AddComponent<Image>();
		Button("Start", mission.transform, () => map.OnButtonStartMission());
		var objectivesNew = Add<LocationObjectivesUIOnMapNew>(objectives, "_UIAnimator", Animator(objectives, "ObjectivesUIClose", "ObjectivesUIAppear"),
			"_objectivesUI", mission, "_needMoreStarsUI", Panel("NeedMoreStarsPanel", objectives.transform, false),
			"_objectivesText", missionText, "_objectiveIcon", icon);

		var privacy = Panel("PrivacyPolicy", ui);
		Tmp("PrivacyText", privacy.transform, "Privacy policy");
		var policy = Add<PrivacyPolicy>(privacy);
		Button("ClosePrivacy", privacy.transform, policy.ClosePolicyBannerGUI);

		var moreApps = Button("MoreApps", ui, null);
		var more = Add<MoreAppsButton>(moreApps.gameObject, "_buttonGO", moreApps.gameObject, "_image", moreApps.GetComponent<Image>(),
			"_sprites", new[] { new Sprite { name = "MoreApps0" } }, "_urls", new[] { "https://example.com/more-apps" });
		moreApps.onClick.AddListener(more.OnPressMoreApps);
		Button("Outro", ui, () => map.LoadOutro());

		var fade = Panel("FadeToBlack", ui);
		var sounds = Obj("Sounds").transform;
		Add<Review>(Obj("Review"));
		map = Add<MapScreenController>(Obj("MapScreenController"),
			"_locationObjectivesUIOnMap", old, "_locationObjectivesUIOnMapNew", objectivesNew,
			"_textCollectedStars", stars, "_textZoneName", zoneName, "_fadeToBlack", Animator(fade, "FadeInBlack", "FadeBlack"),
			"_mapCamera", camera, "_textZoneLocked", zoneLockedText, "_zoneLockedUI", zoneLocked,
			"_notificationWindow", notification, "_selectZoneAudio", Source("SelectZoneSound", sounds),
			"_zoneUnlockedAudio", Source("ZoneUnlockedSound", sounds), "_privacyPolicy", policy,
			"SelectCircle", Obj("SelectCircle", ui).transform);
	}

	// MenuMap/ZonesNewUI/MapZoneN: a canvas with a LocationButton (and an older LocationButtonNew) for each location of the zone.
	static GameObject Zone(int zone)
	{
		var root = Obj("MapZone" + zone);
		var canvas = root.AddComponent<Canvas>();
		var buttons = Obj("Buttons", root.transform);
		int count = new[] { 7, 7, 6, 7 }[zone];
		var list = new LocationButton[count];
		var starFull = new Sprite { name = "StarFull" };
		var starEmpty = new Sprite { name = "StarEmpty" };
		for (int i = 0; i < count; i++)
		{
			var b = Button("Location" + i, buttons.transform, null);
			b.transform.localPosition = new Vector3(-300 + i * 100, (i % 2) * 120, 0);
			var image = b.GetComponent<Image>();
			image.sprite = new Sprite { name = "Mission" + zone + "_" + i };
			list[i] = Add<LocationButton>(b.gameObject, "_locationIndex", i, "_zoneIndex", zone, "_squareImage", image,
				"_starFull", starFull, "_starEmpty", starEmpty);
			b.onClick.AddListener(list[i].OnPress);
			var n = Button("LocationNew" + i, buttons.transform, null);
			n.onClick.AddListener(Add<LocationButtonNew>(n.gameObject, "_locationIndex", i, "_zoneIndex", zone,
				"_lockImage", Obj("Lock", n.transform), "_stars", Obj("Stars", n.transform)).OnPress);
		}
		if (zone == 0)
			Add<TutorialArrowFirstMission>(Panel("TutorialArrow", buttons.transform));
		Add<MapZoneUI>(root, "_canvas", canvas, "_buttons", buttons);
		Add<MapZoneButtons>(root, "_locationButtons", list);
		return root;
	}

	static void CharacterCustomization()
	{
		MainCamera(new Vector3(0, 0, -10));
		var ui = Obj("Canvas").transform;
		var controller = Add<ColorSelectController>(Obj("ColorSelectController"), "_loadingUI", Panel("Loading", ui));
		var swatches = Obj("Colors", ui);
		Add<ButtonCharacterColors>(swatches);
		for (int i = 0; i < Colors; i++)
		{
			var b = Button("Color" + i, swatches.transform, null);
			var swatch = Add<ColorSelectButton>(b.gameObject, "_index", i, "_selectGraphic", Panel("Selected", b.transform));
			b.onClick.AddListener(swatch.OnPress);
		}
		Button("Next", ui, controller.OnButtonNext);
	}

	static void Outro(string next)
	{
		MainCamera(new Vector3(0, 0, -10));
		var ui = Obj("Canvas").transform;
		Panel("Picture", ui);
		Add<OutroScene>(Obj("OutroScene"), "_fade", Panel("Fade", ui), "_nextSceneName", next);
	}
}
