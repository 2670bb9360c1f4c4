// The rules, branches and error paths that the jobs rest on, related cases grouped.
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RuleTests : GameTest
{
	const string FiveInZone0 = "0_0 0_1 0_2 0_3 0_4";

	[Fact]
	public void LocationIsLockedWhileItsZoneIsShutThoughItNeedsNoStars()
	{
		Complete("0_0 0_1 0_2 0_3"); // four stars in zone 0: zone 1 needs five
		ReadSavedPrefs(); // the stars are read back from the saved file
		Assert.True(LocationMissionRegistry.GetIsLocationLocked(1, 0));
	}

	[Theory]
	[InlineData("0_0 0_1 0_2 0_3", 1, "Get 1 more star in Northumbria first")]
	[InlineData("", 2, "Get more stars in The Levant first")]  // the zone before is shut too
	public void LockedZoneSaysHowManyMoreStarsItNeedsAndWhere(string completed, int zone, string text)
	{
		Complete(completed);
		Engine.LoadScene("Map");
		for (int i = 0; i < zone; i++) Do("press NextZone", "wait 0.5");
		Assert.Equal(text, TextOf("ZoneLockedText"));
	}

	[Fact]
	public void MapOpensTheHighestOpenZoneWhenTheSavedLevelIsPastTheLastZone()
	{
		Complete(FiveInZone0);
		LocationMissionRegistry.SetZoneUnlockedNotificationShowed(1);
		GameModel.Level = 9; // four wins raise the level past the last zone
		Engine.LoadScene("Map");
		Assert.Equal("The Levant", TextOf("ZoneName"));
		Assert.False(IsShown("ZoneLocked"));
	}

	[Theory]
	[InlineData(1, 144)]   // the first level gets half
	[InlineData(11, 968)]  // above 10, 300 + 20 a level more (from level 2, 100 more: job 7)
	[InlineData(56, 2132)] // the 6 a level stops at 55
	public void BattleGoldDependsOnTheLevel(int level, int gold)
	{
		GameModel.Level = level;
		GameModel.ResetGold();
		Assert.Equal(gold, GameModel.Gold);
	}

	[Fact]
	public void InterstitialIsShownEveryFourthTimeItIsAskedFor()
	{
		new GameObject("Ads").AddComponent<InterstitialIntegration>();
		Engine.Step();
		var showing = new List<bool>();
		for (int i = 0; i < 8; i++)
		{
			InterstitialIntegration.ShowInterstial();
			showing.Add(InterstitialIntegration.ShowingInterstitial);
		}
		Assert.Equal(new[] { false, false, false, true, false, false, false, true }, showing);
		Assert.Equal(2, Advertisement.Shown + AppLovin.Shown + Chartboost.Shown);
	}

	// A unit of that kind 30 to the left of an enemy tank (or, for the enemy's bomber, 10 to the right
	// of a soldier), both sides ordered to attack.
	[Theory]
	[InlineData("Default")]          // infantry: bullets, grenades
	[InlineData("Random")]           // archer: arrows
	[InlineData("AlienA")]           // melee with spinning spikes
	[InlineData("AlienB")]           // energy balls
	[InlineData("AlienC", true)]     // the enemy's bomber: explodes near the player's troops
	[InlineData("AlienD")]           // wizard: calls up minions
	[InlineData("MechDarkA")]        // TankCharacterAnimated
	[InlineData("MechDarkC")]        // TankCharacterMissilesAnimated
	[InlineData("DarkMechLightA")]   // TankCharacterNoTurret
	[InlineData("DarkMechLightD")]   // TankCharacterMultipleFirePos with extra turrets
	[InlineData("DarkTankDrone")]    // TankCharacter
	[InlineData("DarkTankMissiles")] // TankCharacterMissiles
	[InlineData("DarkTankHumvee")]   // TankCharacterHumvee
	[InlineData("EnemyLightTower")]  // TurretCharacter
	public void EveryKindOfUnitDamagesAnOpponentInReach(string kind, bool enemy = false)
	{
		StartMission();
		Spawn(kind, enemy ? 0 : -30, enemy);
		var target = enemy ? Spawn("Default", -10, false) : Spawn("DarkTankM3A3", 0, true);
		Do("wait 0.1", "press Attack");
		GameModel.OnOpponentSelectAttackInvoke(); // the fight order, as the battle gives it
		Assert.True(WaitUntil(() => target == null || target.lives < target.startLives, 15), kind + " did no damage");
	}

	// Besides its shots, an attacking unit takes its damage in lives a second from its opponent.
	[Fact]
	public void AttackingUnitDealsItsDamageEachSecond()
	{
		StartMission();
		var soldier = (Character)Spawn("Default", -30, false);
		soldier.damage = 40; // a heavier hitter than the prefab's
		var target = Spawn("Default", 0, true);
		Do("wait 0.1", "press Attack");
		Assert.True(WaitUntil(() => target.lives < target.startLives, 15));
		Do("wait 1");
		Assert.True(target == null);
	}

	// The player's unit as placed; the enemy's from an enemy spawn point, as the army's are, the band of unit types narrowed to that kind.
	static BaseCharacter Spawn(string kind, float x, bool enemy)
	{
		if (!enemy)
		{
			var unit = UnityEngine.Object.Instantiate(Engine.Prefab("Units/" + kind), new Vector3(x, 0, 0), Quaternion.Euler(0, 90, 0));
			GameModel.AddPlayerTroop(unit.transform);
			return unit.GetComponent<BaseCharacter>();
		}
		UnitsRegistry.CurrentUnits = new[] { System.Enum.Parse<UnitTypes>(kind) };
		var point = new GameObject("SpawnPoint").AddComponent<EnemySpawnPoint>().transform;
		point.position = new Vector3(x, 0, 0);
		point.rotation = Quaternion.Euler(0, 270, 0);
		Do("wait 0.1");
		return GameModel.EnemyTroops.Last().GetComponent<BaseCharacter>();
	}

	[Theory]
	[InlineData("Default", false, "Ragdoll(Clone)")]       // a body in its colours
	[InlineData("AlienB", true, "AlienBlood(Clone)")]      // plays its Death clip, then goes
	[InlineData("DarkTankDrone", true, "Wreck(Clone)")]    // a wreck and an explosion
	[InlineData("EnemyLightTower", true, "Wreck(Clone)")]
	public void UnitsOutOfLivesDieLeaveTheirRemainsAndLeaveTheirSidesCount(string kind, bool enemy, string remains)
	{
		StartMission();
		var unit = Spawn(kind, 0, enemy);
		var body = unit.transform;
		Do("wait 0.1");
		unit.Damage(unit.lives + 1);
		Do("wait 1.2");
		Assert.True(unit == null);
		Assert.True(IsShown(remains));
		Assert.DoesNotContain(body, enemy ? GameModel.EnemyTroops : GameModel.PlayerTroops);
		Assert.Equal(enemy ? 1 : 0, Manager.enemiesKilled);
	}

	// A mech with no wreck to leave plays its death clip: it dies once, and an order meanwhile no longer reaches it.
	[Fact]
	public void MechWithoutAWreckDiesOnceWhileItsDeathClipPlays()
	{
		StartMission();
		var mech = (TankCharacterMissilesAnimated)Spawn("MechDarkC", 0, true);
		mech.DestoyedPrefab = null;
		Do("wait 0.1");
		mech.Damage(mech.lives + 1);
		Do("wait 1");
		GameModel.OnOpponentSelectAttackInvoke();
		Assert.DoesNotContain(mech.GetComponentsInChildren<scrollinguvs.ScrollingUVs>(), t => t.enabled); // it does not drive off
		Do("wait 1.2");
		Assert.True(mech == null);
		Assert.Equal(1, Manager.enemiesKilled);
	}

	// A mech held up by a faster tank just ahead waits, then drives on with its turret aiming again; beside the ally
	// tank, which holds its place, an opponent's mech stands idle between its shots.
	[Fact]
	public void MechWaitsBehindATankAheadAndStandsIdleBesideItsTarget()
	{
		StartMission();
		var mech = (TankCharacterAnimated)Spawn("MechDarkA", -60, false);
		Do("wait 0.1");
		Spawn("DarkTankDroneS", -46, false);
		Do("wait 0.1", "press Attack", "wait 1");
		Assert.Equal(-60, mech.transform.position.x, 1);
		Assert.True(WaitUntil(() => mech.transform.position.x > -59, 10));
		Assert.True(mech.TurretAI.enabled);
		StartMission();
		var enemyMech = Spawn("MechDarkA", -110, true); // 39 from the ally tank
		Do("wait 0.1");
		GameModel.OnOpponentSelectAttackInvoke();
		Do("wait 8");
		Assert.True(Vector3.Distance(enemyMech.transform.position, Object("AllySpawn").transform.position) < 5);
		Assert.Equal("Idle", enemyMech.GetComponentInChildren<Animation>().clip.name);
	}

	[Theory]
	[InlineData("enemies dead", true, false)]
	[InlineData("enemy castle destroyed", true, false)]
	[InlineData("troops dead", false, true)]
	[InlineData("own castle destroyed", false, false)] // only the enemy's castle wins
	[InlineData("both sides stand", false, false)]
	public void BattleEndsInVictoryOrDefeatByWhatIsLeft(string situation, bool victory, bool lost)
	{
		StartMission(0, 1, 1);
		Place("Soldier", -100, 0);
		Do("press Play", "wait 0.3");
		if (situation == "enemies dead")
			foreach (var enemy in GameModel.EnemyTroops.ToList()) enemy.GetComponent<BaseCharacter>().Damage(1000);
		if (situation == "enemy castle destroyed")
			GameObject.FindGameObjectWithTag("Enemy Castle").GetComponent<Castle>().lives = 0;
		if (situation == "own castle destroyed")
			GameObject.FindGameObjectWithTag("Player Castle").GetComponent<Castle>().lives = 0;
		if (situation == "troops dead")
			GameModel.PlayerTroops[0].GetComponent<BaseCharacter>().Damage(1000);
		Do("wait 3.2"); // both panels show 3.3 to 3.8 s after Play
		Assert.Equal(victory, IsShown("VictoryUI"));
		Assert.Equal(lost, IsShown("LostUI"));
		Assert.Equal(victory ? 2 : 1, GameModel.Level);
		Assert.Equal(victory, LocationMissionRegistry.GetLocationInfo(0, 1).IsCompleted);
		if (situation == "enemy castle destroyed") Assert.Null(GameObject.FindGameObjectWithTag("Enemy Castle"));
	}

	[Theory]
	[InlineData(10, 1.0, 1.0)]   // no extra troops up to level 20
	[InlineData(30, 1.7, 2.0)]   // one more at odds 1 - 0.004 * level (1.88 on average)
	[InlineData(60, 2.2, 2.9)]   // and another above 50 (2.52)
	[InlineData(90, 3.0, 4.1)]   // and two more above 70 (3.56)
	[InlineData(100, 1.0, 1.0)]  // level 100 is in no band
	[InlineData(150, 2.3, 3.5)]  // above 100, twice two more at odds of twice the roll beating 0.007 * level (2.9)
	public void EnemySpawnPointsBringMoreTroopsByLevelBand(int level, double fewestPerPoint, double mostPerPoint)
	{
		const int points = 40;
		StartMission(level: level);
		Random.InitState(level);
		for (int i = 0; i < points; i++)
			new GameObject("SpawnPoint").AddComponent<EnemySpawnPoint>().transform.position = new Vector3(1000 + i * 50, 0, 1000);
		Do("wait 0.2");
		int troops = GameModel.EnemyTroops.Count(t => t.position.x >= 1000);
		Assert.InRange(troops, fewestPerPoint * points, mostPerPoint * points);
	}

	[Theory]
	[InlineData(1, 1, 2)]   // the next when the player has it
	[InlineData(5, 5, 0)]   // and round to the first
	[InlineData(8, 0, 2)]   // levels go round the colours
	[InlineData(22, 3, -1)] // above 21 at random, but never the player's
	public void EnemyColourFollowsTheLevelAndNeverMatchesThePlayers(int level, int playerColour, int enemyColour)
	{
		GameModel.PlayerColor = playerColour;
		StartMission(level: level);
		Place("Soldier", -100, 0);
		Do("press Play");
		if (enemyColour >= 0) Assert.Equal(enemyColour, GameModel.EnemyUnitColor);
		Assert.NotEqual(playerColour, GameModel.EnemyUnitColor);
		Assert.InRange(GameModel.EnemyUnitColor, 0, MapScenes.Colors - 1);
	}

	[Theory]
	[InlineData("press 1")]     // train at the gate (troop 1, the soldier)
	[InlineData("tap -100 0")]  // place on the grid
	public void TooLittleGoldFlashesTheWarningAndBuysNothingWhileExactlyEnoughBuys(string buy)
	{
		StartMission();
		Do("press Soldier");
		int price = PriceOf("Soldier"), troops = GameModel.PlayerTroops.Count;
		GameModel.Gold = price - 1;
		Do(buy);
		Assert.True(IsShown("gold warning"));
		Assert.Equal(price - 1, GameModel.Gold);
		Do("wait 2.1");
		Assert.False(IsShown("gold warning"));
		Assert.Equal(troops, GameModel.PlayerTroops.Count);
		GameModel.Gold = price;
		Do(buy);
		Assert.Equal(0, GameModel.Gold);
		Assert.False(IsShown("gold warning"));
		Assert.True(WaitUntil(() => GameModel.PlayerTroops.Count == troops + 1, 5));
	}

	[Fact]
	public void MissionCompletionIsLoggedOnlyTheFirstTime()
	{
		StartMission(2, 3);
		for (int won = 0; won < 2; won++)
		{
			Place("Soldier", -100, 0);
			Do("press Play", "press Win", "wait 5");
			ReadSavedPrefs(); // also after a restart
		}
		Assert.Single(Prime31.FlurryAnalytics.Events, "Completed 2_3");
	}

	[Theory]
	[InlineData(14, false, 0.8f)] // below level 15 no scrollbar, and the zoom is fixed
	[InlineData(15, true, 0.3f)]  // from 15 the saved zoom comes back
	public void ZoomScrollbarAppearsFromLevel15AndKeepsTheSavedZoom(int level, bool shown, float zoom)
	{
		GameModel.ZoomValue = 0.3f;
		StartMission(level: level);
		Assert.Equal(shown, IsShown("ZoomScrollbar"));
		Assert.Equal(zoom, Object("ZoomScrollbar").GetComponent<UnityEngine.UI.Scrollbar>().value, 3);
		Assert.Equal(Mathf.Lerp(100, 30, zoom), Camera.main.transform.position.y, 1);
	}

	[Fact]
	public void SlowDevicesPlayTheBattleAtNormalSpeed()
	{
		Engine.FrameTime = 1f / 20; // under 25 frames a second in the first two
		StartMission();
		Do("wait 2.2");
		Assert.Equal(1f, GameModel.GameSpeed);
		Place("Soldier", -100, 0);
		Do("press Play");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GoldMinerBringsTheGoldItDigsToTheGate()
	{
		StartMission();
		Do("press 0", "wait 2.1"); // troop 0, the gold miner, leaves the gate
		int gold = GameModel.Gold;
		var miner = (Character)Units(false).Single(u => u.name.StartsWith(CharacterManager.Instance.troops[0].deployableTroops.name));
		Assert.True(WaitUntil(() => GameModel.Gold > gold, 20));
		Assert.Equal(gold + miner.addGold, GameModel.Gold);
		Assert.Equal("+" + (int)(miner.addGold * 7.4f), TextOf("added gold text"));
		Assert.True(Vector3.Distance(miner.transform.position, Object("Gate").transform.position) < 10); // it was there within the last half second
	}
}
