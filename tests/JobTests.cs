// One test for each job of JOBS.md, run through the player as a person plays: scenes, buttons, taps and
// time, checked on what the screen shows and what is saved.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test inherits GameTest's fresh start, so none depends on what another left behind; the
/// assembly attribute disables parallel runs because all tests share the engine's static state.
/// </summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Reads the sprite on the Image of the first shown object with that name; First throws if no
	/// such object is shown.
	/// </summary>
	static Sprite SpriteOf(string name) => Shown.First(go => go.name == name).GetComponent<Image>().sprite;

	/// <summary>
	/// With Level 0 and every Northumbria mission from 0_0 to 0_4 complete, the map announces The
	/// Levant once, opens on it and saves Level 1. Its first two locations follow the star rule:
	/// 1_2 opens and 1_3 stays shut.
	/// </summary>
	[Fact] // 1
	public void WorldMapShowsTheSavedZoneItsStarsAndOpenLocationsAndAnnouncesANewZoneOnce()
	{
		GameModel.Level = 0;
		// Complete reads each id's characters at index 0 and 2, so every zone and location number
		// here is a single digit.
		Complete("0_0 0_1 0_2 0_3 0_4");
		Engine.LoadScene("Map");
		Assert.Equal("You unlocked The Levant !", TextOf("NotificationText"));
		Assert.Equal("The Levant", TextOf("ZoneName"));
		Assert.Equal("0/7", TextOf("Stars"));
		Assert.True(IsShown("Location2"));   // 1_2 needs no star
		Assert.False(IsShown("Location3"));  // 1_3 needs two
		Do("press OK");
		Assert.False(IsShown("NotificationText"));
		// Points PlayerPrefs at the saved file, so the Level read afterwards comes from disk.
		ReadSavedPrefs();
		Assert.Equal(1, GameModel.Level);    // the map opens there next time

		// After a second load of the map, the announcement is gone, so it appears only once.
		Engine.LoadScene("Map");
		Assert.False(IsShown("NotificationText"));
		// The wait lets the zone change finish behind the fade that test 2 shows, before the name
		// is read.
		Do("press PreviousZone", "wait 0.5");
		Assert.Equal("Northumbria", TextOf("ZoneName"));
		Assert.Equal("5/7", TextOf("Stars"));
		// A completed location shows a full star. Location5 has no completion, so it shows its
		// mission picture.
		Assert.Equal("StarFull", SpriteOf("Location4").name);
		Assert.Equal("Mission0_5", SpriteOf("Location5").name);
	}

	/// <summary>
	/// The four zones form a ring. From Northumbria, four NextZone presses come back to it, and one
	/// PreviousZone press goes to Hell.
	/// </summary>
	[Fact] // 2
	public void NextAndPreviousWrapOverFourZonesBehindTheFadeAndALockedZoneSaysWhatItNeeds()
	{
		Engine.LoadScene("Map");
		Assert.Equal("Northumbria", TextOf("ZoneName"));
		Assert.False(IsShown("ZoneLocked"));
		Do("press NextZone");
		Assert.True(IsShown("FadeToBlack"));
		Do("wait 0.5");
		Assert.False(IsShown("FadeToBlack"));
		Assert.Equal("The Levant", TextOf("ZoneName"));
		// With none of Northumbria's five stars earned, The Levant is locked, asks for 5 more
		// stars and hides its locations.
		Assert.Equal("Get 5 more stars in Northumbria first", TextOf("ZoneLockedText"));
		Assert.False(IsShown("Location0"));
		// Each press is followed by a 0.5 s wait so the fade ends before the next press.
		Do("press NextZone", "wait 0.5", "press NextZone", "wait 0.5", "press NextZone", "wait 0.5");
		Assert.Equal("Northumbria", TextOf("ZoneName"));
		Do("press PreviousZone", "wait 0.5");
		Assert.Equal("Hell", TextOf("ZoneName"));
	}

	/// <summary>
	/// At Level 0 the map first shows the privacy banner and the tutorial arrow. Choosing a
	/// location closes both, and they stay closed after a reload.
	/// </summary>
	[Fact] // 3
	public void ChoosingAMissionShowsItsObjectivesClosesThePrivacyBannerAndTheTutorialArrow()
	{
		GameModel.Level = 0;
		Engine.LoadScene("Map");
		Assert.True(IsShown("PrivacyPolicy"));
		Assert.True(IsShown("TutorialArrow"));
		Do("press Location0");
		Assert.Equal("Destroy the Obrisal Dynasty", TextOf("MissionText"));
		Assert.Equal("Mission0_0", SpriteOf("MissionIcon").name);
		Assert.False(IsShown("PrivacyPolicy"));
		Assert.False(IsShown("TutorialArrow"));
		// The LocationNew0 button opens ObjectivesPanel rather than the newer mission view.
		Do("press LocationNew0");
		Assert.True(IsShown("ObjectivesPanel")); // the older panel
		Engine.LoadScene("Map");
		Assert.False(IsShown("PrivacyPolicy"));
		Assert.False(IsShown("TutorialArrow"));
	}

	/// <summary>
	/// Start waits for the fade (1.1 s here). The first start goes through the colour choice, and
	/// its Next button loads the Game scene with the picked mission.
	/// </summary>
	[Fact] // 4
	public void StartingAMissionHandsItToTheGameWhichLoadsAfterTheFadeAndTheColourChoice()
	{
		GameModel.Level = 0;
		Complete("0_0");
		Engine.LoadScene("Map");
		Do("press Location1", "press Start");
		Assert.Equal("Map", SceneManager.GetActiveScene().name);
		Do("wait 1.1");
		Assert.Equal("CharacterCustomization", SceneManager.GetActiveScene().name); // the first time
		Do("press Next");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("The Ukhousian Dynasty must fall", GameModel.LocationInfo.MissionText);
		Assert.Equal(1, GameModel.CurrentLocationIndex);
		Assert.Equal("Mission 0", TextOf("Mission"));
		// Location 0_1 gives three unit buttons.
		Assert.Equal(3, Object("Character buttons").transform.childCount); // the mission's unit types
		Engine.LoadScene("Map");
		// When both location buttons are pressed, the one pressed last decides the mission:
		// Location0's text is expected.
		Do("press Location1", "press LocationNew0", "press Start"); // the older button's mission, not the one picked before
		Assert.Equal("Destroy the Obrisal Dynasty", GameModel.LocationInfo.MissionText);
	}

	/// <summary>
	/// Escape sets Application.QuitCalled. The Outro button reaches Outro0 after 2.6 s, Outro1 4.5
	/// s later and the map 7 s after that.
	/// </summary>
	[Fact] // 5
	public void EscapeQuitsThePrivacyBannerStaysClosedAndTheOutroScenesChainBackToTheMap()
	{
		Engine.LoadScene("Map");
		Do("press ClosePrivacy");
		Engine.LoadScene("Map");
		Assert.False(IsShown("PrivacyPolicy"));
		Do("key Escape");
		Assert.True(Application.QuitCalled);
		Do("press Outro", "wait 2.6");
		Assert.Equal("Outro0", SceneManager.GetActiveScene().name);
		Assert.True(IsShown("Fade"));
		Do("wait 4.5");
		Assert.Equal("Outro1", SceneManager.GetActiveScene().name);
		Do("wait 7");
		Assert.Equal("Map", SceneManager.GetActiveScene().name);
	}

	[Fact] // 6
	public void ChosenColourIsHighlightedSavedSkipsTheChoiceNextTimeAndPaintsTheArmy()
	{
		Engine.LoadScene("CharacterCustomization");
		// A short wait before reading the highlights. Color0 is marked when no colour has been
		// chosen yet.
		Do("wait 0.1");
		Assert.True(Object("Color0").transform.Find("Selected").gameObject.activeSelf);
		Do("press Color3");
		Assert.True(Object("Color3").transform.Find("Selected").gameObject.activeSelf);
		Assert.False(Object("Color0").transform.Find("Selected").gameObject.activeSelf);
		// Color3's press is written to the file: PlayerColor reads back 3.
		ReadSavedPrefs();
		Assert.Equal(3, GameModel.PlayerColor);
		Do("press Next");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		// Once a colour is saved, reopening the choice moves on to Game within 0.1 s.
		Engine.LoadScene("CharacterCustomization");
		Do("wait 0.1");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);

		StartMission();
		// Single asserts that the opponent has exactly one unit before Play. Its material name is
		// kept to check that it already wore the enemy colour.
		string early = Units(true).Single().GetComponentInChildren<Renderer>().sharedMaterial.name; // the opponent's first troop, before Play
		Place("Soldier", -100, 0);
		Do("press Play", "wait 0.5");
		var soldier = Units(false).First(u => u.name.StartsWith("Soldier"));
		Assert.Equal("Color3", soldier.GetComponentInChildren<Renderer>().sharedMaterial.name);
		var enemy = Units(true).First(u => u.name.StartsWith("Enemy"));
		Assert.Equal("Color" + GameModel.EnemyUnitColor, enemy.GetComponentInChildren<Renderer>().sharedMaterial.name);
		Assert.Equal("Color" + GameModel.EnemyUnitColor, early);
		Assert.NotEqual(3, GameModel.EnemyUnitColor);
		// The player's text view of the screen lists each unit with the material it wears.
		Assert.Contains(Player.Screen().Split('\n'), line => line.StartsWith("player unit Soldier") && line.EndsWith("wears Color3"));
	}

	/// <summary>
	/// The gold label shows gold times 7.4, cut to an int. For example, 394 * 7.4 = 2915.6 becomes
	/// "2915".
	/// </summary>
	[Fact] // 7
	public void BattlePreparationShowsGoldAndMissionAndLaysOutTheField()
	{
		StartMission(level: 2);
		Assert.Equal(((int)(394 * 7.4f)).ToString(), TextOf("gold text"));
		Assert.Equal("Mission 2", TextOf("Mission"));
		Assert.Equal("Ground", Object("Ground").GetComponent<Renderer>().sharedMaterial.name);
		Assert.True(Object("ObstaclesGenerator").transform.childCount > 0);
		// The field is laid out with eight objects whose names begin with Gold0.
		Assert.Equal(8, Engine.SceneObjects.Count(go => go.name.StartsWith("Gold0")));
		Assert.Equal(GameModel.BackgroundType, Object("ObstaclesGenerator").GetComponent<ObstacleGeneratorRoot>().BackgroundType);
		var light = Object("Directional Light").GetComponent<Light>();
		// Colour and intensity are compared together as one tuple.
		Assert.Equal((new Color(1f, 0.95f, 0.85f), 0.8f), (light.color, light.intensity)); // AmbientLightSettings
	}

	/// <summary>
	/// At level 3 the Pistol tab is open and new, and the Rifle tab is locked. Each price label
	/// matches the scaled unit price.
	/// </summary>
	[Fact] // 8
	public void UnitTypesOpenByLevelInTabsWithTheirPrices()
	{
		StartMission(level: 3);
		Assert.True(Object("Pistol").GetComponent<Button>().interactable);
		Assert.False(Object("Rifle").GetComponent<Button>().interactable);
		Assert.True(IsShown("NewTab"));    // the pistol tab is new at level 3
		Assert.True(GameModel.IsTabSquareShown(3));
		Do("press Pistol", "wait 0.2");
		Assert.False(Object("MeleeUnits").activeSelf);
		var units = Object("PistolUnits").GetComponentsInChildren<ButtonSelectCharacter>();
		foreach (var unit in units)
			Assert.Equal(((int)(PriceOf(unit.name) * 7.4f)).ToString(), unit.transform.Find("Price").GetComponent<Text>().text);
		// At least one pistol unit is visible but not interactable.
		Assert.Contains(units, u => !u.GetComponent<Button>().interactable); // a level or two ahead: seen, not pickable
		var open = units.First(u => u.GetComponent<Button>().interactable);
		Do("press " + open.name);
		Assert.True(open.transform.Find("Selected").gameObject.activeSelf);
		Assert.Equal((int)Host.GetField(open, "index"), CharacterManager.Instance.SelectedUnit);
		// A second start at the same level hides NewTab.
		StartMission(level: 3);
		Assert.False(IsShown("NewTab"));   // new only the first time
	}

	/// <summary>
	/// While the privacy banner is up, taps place nothing. Once it is closed, each tap costs the
	/// unit's price and Clear returns all of it.
	/// </summary>
	[Fact] // 9
	public void TapsOnTheGridPlaceThePickedUnitForItsPriceAndClearGivesTheGoldBack()
	{
		StartMission(closePrivacy: false);
		int gold = GameModel.Gold;
		Place("Archer", -100, 0);
		Assert.DoesNotContain(Units(false), u => u.name.StartsWith("Archer")); // not while the privacy banner is up
		Do("press ClosePrivacy");
		Place("Archer", -100, 0, -88, 12);
		// After 1.1 s without a tap, PlaceHint shows. The next placement hides it within 0.1 s and
		// sets PlaceTutorialFinished.
		Do("wait 1.1");
		Assert.True(IsShown("PlaceHint"));
		Place("Archer", -76, -12);
		var archers = Units(false).Where(u => u.name.StartsWith("Archer")).ToList();
		Assert.Equal(3, archers.Count);
		Assert.Contains(archers, a => Mathf.Abs(a.transform.position.x + 88) < 0.1f && Mathf.Abs(a.transform.position.z - 12) < 0.1f);
		// Three archers cost 3 * price. The label is (gold - 3 * price) * 7.4, cut to an int.
		Assert.Equal(((int)((gold - 3 * PriceOf("Archer")) * 7.4f)).ToString(), TextOf("gold text"));
		Do("wait 0.1");
		Assert.False(IsShown("PlaceHint"));
		Assert.True(GameModel.PlaceTutorialFinished);
		Do("press Clear", "wait 0.1");
		Assert.DoesNotContain(Units(false), u => u.name.StartsWith("Archer"));
		// Clear must also empty the unit lists of nulls, not only remove the objects.
		Assert.DoesNotContain(GameModel.AllyAllUnits.Concat(GameModel.PlayerAllUnits), u => u == null); // none left for the enemy to aim at
		Assert.Equal(((int)(gold * 7.4f)).ToString(), TextOf("gold text"));
		// Button 1 queues a trained troop at the gate. After 3 s, a tap still places exactly one
		// archer.
		Do("press 1", "press Archer", "wait 3", "tap -100 0"); // a soldier leaves the gate meanwhile
		Assert.Single(Units(false), u => u.name.StartsWith("Archer"));
	}

	/// <summary>
	/// Mission 2_0 has ten unit buttons, named by index. Pressing a button pays at once and adds to
	/// that button's queue.
	/// </summary>
	[Fact] // 10
	public void TrainedUnitsQueueAtTheGateAndLeaveItOneAfterAnother()
	{
		StartMission(2, 0, 1); // ten unit types
		int gold = GameModel.Gold;
		var troops = CharacterManager.Instance.troops;
		var buttons = Object("Character buttons").transform;
		// Badge is the queue count on a button. Trained counts active player units named after the
		// troop's prefab plus "(Clone)".
		string Badge(string button) => buttons.Find(button).GetComponent<buttonStats>().BuildQueueText.text;
		int Trained(int troop) => Units(false).Count(u => u.name == troops[troop].deployableTroops.name + "(Clone)");
		Do("press 9", "press 9", "press 1");
		Assert.Equal(gold - 2 * troops[9].troopCosts - troops[1].troopCosts, GameModel.Gold);
		Assert.Equal("2", Badge("9"));
		Assert.Equal("1", Badge("1"));
		// Button 8 turns grey at 0.7 once the remaining gold cannot pay for it.
		Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 1), buttons.Find("8").GetComponent<Image>().color); // no longer affordable
		// Only button 9 shows a build slider, so training runs one troop at a time in press order.
		Assert.True(buttons.Find("9").Find("BuildSlider").gameObject.activeSelf);
		Assert.False(buttons.Find("1").Find("BuildSlider").gameObject.activeSelf);
		Player.Execute(FormattableString.Invariant($"wait {troops[9].buildTime / 2}"));
		// Half of troop 9's build time puts its slider at 0.5, checked to one decimal place.
		Assert.Equal(0.5f, buttons.Find("9").GetComponentInChildren<Slider>().value, 1);
		Assert.Equal(0, Trained(9));
		// The other half plus 0.1 s lets the first troop 9 appear within 1 unit of the Gate, and
		// its badge drops to 1.
		Player.Execute(FormattableString.Invariant($"wait {troops[9].buildTime / 2 + 0.1f}"));
		var gate = Object("Gate").transform.position;
		Assert.Single(Units(false), u => u.name.StartsWith(troops[9].deployableTroops.name) && Vector3.Distance(u.transform.position, gate) < 1);
		Assert.Equal("1", Badge("9"));
		// Waiting one more troop 9 build plus one troop 1 build finishes the queue and hides its
		// badge.
		Player.Execute(FormattableString.Invariant($"wait {troops[9].buildTime + troops[1].buildTime}"));
		Assert.Equal(2, Trained(9));
		Assert.Equal(1, Trained(1));
		Assert.False(buttons.Find("9").Find("BuildQueue").gameObject.activeSelf);
	}

	/// <summary>
	/// Defend is the starting order, so its button is disabled and DefendCircle shows. Attack
	/// switches the circle and sets the units running.
	/// </summary>
	[Fact] // 11
	public void AttackAndDefendButtonsSwitchTheSidesOrderAndMoveItsUnits()
	{
		StartMission();
		Place("Soldier", -100, 0);
		Assert.False(Object("Defend").GetComponent<Button>().enabled);
		Assert.True(IsShown("DefendCircle"));
		var soldier = Units(false).First(u => u.name.StartsWith("Soldier"));
		Do("press Attack", "wait 1");
		Assert.Equal(TacticTypes.Attack, GameModel.PlayerTactic);
		Assert.True(IsShown("AttackCircle"));
		Assert.False(IsShown("DefendCircle"));
		Assert.Equal("Running", soldier.GetComponentInChildren<Animation>().clip.name);
		Do("press Defend");
		Assert.Equal(TacticTypes.Defend, GameModel.PlayerTactic);
		Assert.True(Object("Attack").GetComponent<Button>().enabled);
	}

	[Fact] // 12
	public void PlayWithoutTroopsAsksForUnitsElseTheEnemyArmyComesAndTheFightIsOrdered()
	{
		// Level 11 is needed for the last check, which expects deviation only above level 10.
		StartMission(level: 11);
		Do("press Play");
		Assert.Equal("Please add some units first! :)", TextOf("NotificationText"));
		// The notification stops time (timeScale 0) until OK sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Do("press OK");
		Assert.Equal(1, Time.timeScale);
		Assert.False(IsShown("NotificationWindow"));
		Place("Soldier", -100, 0);
		Do("press Play");
		// Play runs the battle at GameSpeed and swaps GameUI for BattleUI.
		Assert.Equal(GameModel.GameSpeed, Time.timeScale);
		Assert.True(IsShown("BattleUI"));
		Assert.False(IsShown("GameUI"));
		Assert.True(Object("battleStartSound").GetComponent<AudioSource>().isPlaying);
		Do("wait 0.3");
		var army = Object("EnemyArmyLevel11(Clone)").GetComponentsInChildren<EnemySpawnPoint>();
		// The number of enemy troops within 5 of any spawn point must equal the number of points.
		Assert.Equal(army.Length, GameModel.EnemyTroops.Count(t => army.Any(p => Vector3.Distance(p.transform.position, t.position) < 5))); // a troop on each point
		Assert.Equal(TacticTypes.Attack, GameModel.PlayerTactic);
		Assert.Equal(TacticTypes.Attack, GameModel.OpponentTactic);
		// The private static field is read by reflection. Renaming it makes GetField return null
		// and the check throw.
		Assert.True((bool)typeof(UnitsRegistry).GetField("AllowDeviation", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)); // rolled above level 10
	}

	/// <summary>
	/// Three soldiers are placed. A grenade is thrown and later explodes, the soldiers advance past
	/// x -80, and both sides take damage until a unit dies.
	/// </summary>
	[Fact] // 13
	public void UnitsGoForTheEnemyHurtEachOtherAndDie()
	{
		StartMission();
		Place("Soldier", -100, 0, -100, 12, -88, 0);
		var soldiers = Units(false).Where(u => u.name.StartsWith("Soldier")).ToList();
		Do("press Play", "wait 0.3");
		var army = GameModel.EnemyTroops.Select(t => t.GetComponent<BaseCharacter>()).ToList();
		// WaitUntil steps in 0.5 s waits, so a limit of 4 allows up to eight steps.
		Assert.True(WaitUntil(() => IsShown("Grenade(Clone)"), 4)); // thrown, it flies to its target
		var grenade = Object("Grenade(Clone)");
		// A height above 2.7 shows the grenade is still in flight.
		Assert.True(grenade.transform.position.y > 2.7f);
		Do("wait 1");
		Assert.True(grenade == null && IsShown("Explosion2(Clone)"));
		Assert.All(soldiers, s => Assert.True(s.transform.position.x > -80));
		// Passes once a soldier has fewer than 30 lives or is destroyed.
		Assert.True(WaitUntil(() => soldiers.Any(s => s == null || s.lives < 30), 10));
		Assert.True(WaitUntil(() => army.Any(a => a == null || a.lives < a.startLives), 10));
		// Passes once a unit on either side is destroyed, which leaves a ragdoll or a wreck.
		Assert.True(WaitUntil(() => army.Any(a => a == null) || soldiers.Any(s => s == null), 20));
		Assert.True(IsShown("Ragdoll(Clone)") || IsShown("Wreck(Clone)"));
	}

	/// <summary>
	/// Six soldiers on a 2 by 3 grid beat mission 0_1 within 40 s. Victory logs the mission, saves
	/// Level 2 and reloads after 2.5 s.
	/// </summary>
	[Fact] // 14
	public void WinningTheFightShowsTheVictoryWithStarsRaisesTheLevelCompletesTheMissionAndReloads()
	{
		StartMission(0, 1, 1);
		Place("Soldier", -100, -12, -100, 0, -100, 12, -88, -12, -88, 0, -88, 12);
		Do("press Play", "wait 0.3");
		var army = GameModel.EnemyTroops.ToList();
		Assert.True(WaitUntil(() => IsShown("VictoryUI"), 40));
		Assert.All(army, troop => Assert.True(troop == null)); // destroyed in the fight
		Assert.True(IsShown("VictorySound(Clone)"));
		// Counts which of Star1 to Star3 are shown. Random is seeded with 7 by Player.Setup, which
		// gives two.
		Assert.Equal(2, Enumerable.Range(1, 3).Count(star => IsShown("Star" + star))); // one to three, at random: two with this seed
		ReadSavedPrefs();
		Assert.Equal(2, GameModel.Level);
		Assert.True(LocationMissionRegistry.GetLocationInfo(0, 1).IsCompleted);
		Assert.Contains("Completed 0_1", Prime31.FlurryAnalytics.Events);
		Do("wait 2.5");
		Assert.Equal("Mission 2", TextOf("Mission"));
		Assert.False(IsShown("VictoryUI"));
	}

	[Fact] // 15
	public void PauseStopsTimeResumeGoesOnRestartAndReloadStartTheBattleAgain()
	{
		StartMission();
		Place("Soldier", -100, 0);
		Do("press Play", "press Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(IsShown("PauseUI"));
		Assert.False(IsShown("BattleUI"));
		Do("press Resume");
		Assert.Equal(GameModel.GameSpeed, Time.timeScale);
		Assert.True(IsShown("BattleUI"));
		// Restart and Reload both return to preparation with the placed soldiers gone. Reload also
		// stays in the Game scene.
		Do("press Pause", "press Restart", "wait 0.2");
		Assert.True(IsShown("GameUI"));
		Assert.DoesNotContain(Units(false), u => u.name.StartsWith("Soldier"));
		Place("Soldier", -100, 0);
		Do("press Play", "press Pause", "press Reload", "wait 0.2");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.True(IsShown("GameUI"));
		Assert.DoesNotContain(Units(false), u => u.name.StartsWith("Soldier"));
	}

	/// <summary>
	/// Dragging moves the rig at 0.1 per pixel, and a fling carries on after release. Pinch and the
	/// zoom scrollbar change the height, and the zoom value is saved.
	/// </summary>
	[Fact] // 16
	public void CameraDragsWithInertiaWithinBoundsAndPinchZoomsAndIsSaved()
	{
		StartMission(level: 15);
		var rig = Object("CameraRig").transform;
		float start = rig.position.x;
		// Two drags of -500 px move the rig by 2 * 500 * 0.1 = 100 along +x.
		Do("drag -500 0", "drag -500 0");  // 0.1 a pixel, to the middle where a fling carries on
		Assert.Equal(start + 100, rig.position.x, 1);
		Do("drag -200 0");
		float dragged = rig.position.x;
		Do("wait 1");
		// After a 200 px drag, a 1 s wait carries the rig more than 5 further, which shows the
		// inertia.
		Assert.True(rig.position.x > dragged + 5);
		Do("drag -500 0", "drag -500 0", "drag -500 0", "wait 3");
		// Three more long drags and 3 s of coasting still leave the camera between 110 and
		// CameraMaxX.
		Assert.InRange(Camera.main.transform.position.x, 110, Object("CameraMaxX").transform.position.x);
		Place("Soldier", -100, 0);
		Do("press Play");
		float zoom = GameModel.ZoomValue, height = Camera.main.transform.position.y;
		Do("pinch 200");
		Assert.True(GameModel.ZoomValue > zoom);
		Assert.True(Camera.main.transform.position.y < height);
		height = Camera.main.transform.position.y;
		// Setting the scrollbar to 0.2 raises the camera. After ReadSavedPrefs, ZoomValue reads
		// back 0.2 from the file.
		Do("slide ZoomScrollbar 0.2");
		Assert.True(Camera.main.transform.position.y > height);
		ReadSavedPrefs();
		Assert.Equal(0.2f, GameModel.ZoomValue);
	}

	/// <summary>
	/// The opponent buys troops until its gold is spent, stops at four targets and orders the
	/// attack. The ally tank fights without leaving AllySpawn.
	/// </summary>
	[Fact] // 17
	public void ComputerOpponentBuysTroopsWhileItHasGoldAndOrdersTheAttackAndTheAllyTankHoldsItsPlace()
	{
		StartMission();
		var ally = Units(false).Single(u => u.name.StartsWith("AISmallTank"));
		Assert.Equal(Object("AllySpawn").transform.position, ally.transform.position);
		Do("wait 0.1");
		Assert.Contains(Units(true), u => Vector3.Distance(u.transform.position, Object("EnemyGate").transform.position) < 1);
		// The limit is 45 s, checked in 0.5 s steps.
		Assert.True(WaitUntil(() => EnemySpawner.Gold <= 0, 45)); // 25 a troop, 7 to 14 s apart
		Do("wait 15");
		Assert.Equal(4, GameModel.PlayerTargets.Count); // and no more once it is spent
		Assert.Equal(TacticTypes.Attack, GameModel.OpponentTactic); // four troops, 25 s after the start
		StartMission(3, 4);
		// Mission 3_4 starts the opponent with 400. One 25 gold troop is already bought, which
		// leaves 375.
		Assert.Equal(400 - 25, EnemySpawner.Gold); // this mission's opponent starts with more gold
		ally = Units(false).Single(u => u.name.StartsWith("AISmallTank"));
		// The soldier stands at x -160, behind the tank, so the enemy reaches the tank first.
		Place("Soldier", -160, -12); // behind the ally tank, which the enemy meets first
		Do("press Play");
		Assert.True(WaitUntil(() => ally.lives < 200, 30)); // the enemy fights it
		Assert.Equal(Object("AllySpawn").transform.position, ally.transform.position);
	}

	/// <summary>
	/// On mission 0_0 the tutorial runs in steps: swipe right, swipe left, train two miners with
	/// button 0, train three soldiers with button 1, then press Attack when its arrow shows.
	/// </summary>
	[Fact] // 18
	public void FirstMissionTutorialLeadsFromSwipesToTrainingToTheAttackOrder()
	{
		StartMission(0, 0, 0);
		Do("wait 1.5");
		Assert.False(IsShown("GameUI"));
		Assert.Equal("Swipe!", TextOf("TutorialText"));
		Assert.True(IsShown("ArrowSwipeRight"));
		for (int i = 0; i < 6; i++) Do("drag -500 0");
		Assert.True(IsShown("ArrowSwipeLeft"));
		// 3100 px back to the right after 3000 px to the left. The 1.1 s wait lets the next
		// instruction appear.
		Do("drag 1000 0", "drag 1000 0", "drag 1000 0", "drag 100 0", "wait 1.1");
		Assert.Equal("Train 2 Gold Miners", TextOf("TutorialText"));
		Do("press 0", "press 0", "wait 1.1");
		Assert.Equal("Train 3 Soldiers", TextOf("TutorialText"));
		Do("press 1", "press 1", "press 1", "wait 28");
		Assert.True(IsShown("ArrowAttack"));
		Do("press Attack");
		Assert.False(IsShown("ArrowAttack"));
	}

	/// <summary>
	/// The selection button marks the soldier. A tap sets its agent's destination, checked to one
	/// decimal place, and a second press clears the mark and the target.
	/// </summary>
	[Fact] // 19
	public void SelectedUnitsWalkToTheTappedPoint()
	{
		StartMission();
		Place("Soldier", -100, 0);
		var soldier = Units(false).First(u => u.name.StartsWith("Soldier"));
		Do("press Play", "press Character selection button");
		var marker = soldier.transform.Find("selected object").gameObject;
		Assert.True(marker.activeSelf);
		Do("tap -60 -20");
		var point = new Vector3(-60, 0, -20);
		Assert.Equal(point.x, soldier.agent.destination.x, 1);
		Assert.Equal(point.z, soldier.agent.destination.z, 1);
		Assert.True(IsShown("target"));
		float distance = Vector3.Distance(soldier.transform.position, point);
		Do("wait 0.5");
		// Within 0.5 s the soldier must be at least 3 units closer to the point.
		Assert.True(Vector3.Distance(soldier.transform.position, point) < distance - 3);
		Do("press Character selection button");
		Assert.False(IsShown("target"));
		Assert.False(marker.activeSelf);
	}

	/// <summary>
	/// Placing a soldier plays its ready sound. Winning lowers the music to 0.1 within 4 s, and
	/// after the reload the same AudioSource is still the only Music, playing at 0.4.
	/// </summary>
	[Fact] // 20
	public void MusicPlaysAcrossReloadsSoftensOnWinAndUnitsAnnounceThemselves()
	{
		StartMission();
		Place("Soldier", -100, 0);
		Assert.True(Object("soldierReadySound").GetComponent<AudioSource>().isPlaying);
		var music = Object("Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Do("press Play", "press Win", "wait 4");
		Assert.Equal(0.1f, music.volume, 2);
		Do("wait 2.5");
		Assert.Single(Engine.SceneObjects, go => go.name == "Music");
		Assert.True(music.isPlaying);
		Assert.Equal(0.4f, music.volume, 2); // back up after the reload
	}

	/// <summary>
	/// Event counts come from the Flurry list cleared in GameTest: two map loads give one "First
	/// Launch!" and two "Loaded Map Screen" events.
	/// </summary>
	[Fact] // 21
	public void AppServicesLogTheEventsAskForAReviewShowMoreAppsAndInterstitialsAndKeepTheGameSpeed()
	{
		Engine.LoadScene("Map");
		Do("wait 0.1");
		Assert.Single(Prime31.EtceteraAndroid.ReviewPrompts);
		Assert.False(IsShown("MoreApps"));
		Engine.LoadScene("Map");
		var events = Prime31.FlurryAnalytics.Events;
		Assert.Equal(1, events.Count(e => e == "First Launch!"));
		Assert.Equal(2, events.Count(e => e == "Loaded Map Screen"));
		GameModel.Level = 5;
		Engine.LoadScene("Map");
		// Reseeding fixes the random roll on the next map load, the one that shows MoreApps.
		UnityEngine.Random.InitState(2);
		Engine.LoadScene("Map"); // the fourth start above level 4, and this seed's roll shows it
		Do("press MoreApps");
		Assert.Equal("https://example.com/more-apps", Application.OpenedURL);
		StartMission();
		Do("wait 2.5");
		Assert.Contains("Start Level", events);
		Assert.Equal("30", TextOf("FPS"));
		Assert.Equal(1.5f, GameModel.GameSpeed);
		// Each round places a soldier, wins and waits 5 s for the reload.
		for (int won = 0; won < 4; won++)
		{
			Place("Soldier", -100, 0);
			Do("press Play", "press Win", "wait 5");
		}
		Assert.Equal(1, UnityEngine.Advertisements.Advertisement.Shown + AppLovin.Shown + ChartboostSDK.Chartboost.Shown); // at the fourth reload after a win
	}

	/// <summary>
	/// Location0's picture ends up on the enemy house. The loading overlay and the new unit effect
	/// go away on their timers, and a driving enemy Humvee scrolls its track and turns its wheels.
	/// </summary>
	[Fact] // 22
	public void SceneryAndEffectComponentsDoTheirWork()
	{
		Engine.LoadScene("Map");
		Do("press Location0"); // its picture goes on the enemy's house
		StartMission();
		Assert.Equal("Mission0_0", Object("House").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(IsShown("LoadingOverlay"));
		Do("wait 0.3");
		Assert.False(IsShown("LoadingOverlay"));           // DeactivateAfterTime
		Place("Soldier", -100, 0);
		Assert.True(IsShown("NewUnitEffect(Clone)"));
		Do("wait 1.1");
		Assert.False(IsShown("NewUnitEffect(Clone)"));     // DestroyAfterTime
		Do("press Play", "wait 1");
		var tank = Units(true).OfType<TankCharacterHumvee>().First();
		var track = tank.transform.Find("TrackA").GetComponent<Renderer>();
		var wheel = tank.transform.Find("WheelA");
		// First with the ScrollingUVs component enabled, then disabled. Each time, 0.2 s must
		// change the track offset and the wheel angles only when it is enabled.
		foreach (bool driving in new[] { true, false })
		{
			Assert.True(WaitUntil(() => track.GetComponent<scrollinguvs.ScrollingUVs>().enabled == driving, 20));
			// Reading material gives the track renderer its own copy on the first read and the
			// same copy later, so both reads compare one Material object.
			float offset = track.material.mainTextureOffset.y;
			var turn = wheel.localEulerAngles;
			Do("wait 0.2");
			Assert.Equal(driving, track.material.mainTextureOffset.y != offset); // ScrollingUVs
			Assert.Equal(driving, wheel.localEulerAngles != turn);               // TankRotatingWheels
		}
	}
}
