/*
 * Holds the shared static state of a level: progress and settings saved under preference keys,
 * per-level unit registries, the starting-gold formula, and events that broadcast tactic changes,
 * the level start and a win. InitGame allocates every registry list, so it must run before any Add
 * or Register method, because those lists are null until then. The Add methods file a unit into
 * its side's lists; player, zombie and army troops also go into the other two sides' target lists.
 * The Register*Death methods remove a unit again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameModel
{
    public const bool IsAmazon = false;

    public delegate void GameEvent();
    public static event GameEvent OnPlayerTacticChange;

	public static event GameEvent OnPlayerAttackStart;
	public static event GameEvent OnPlayerDefenseStart;
	public static event GameEvent OnPlayerIdleStart;

    public static event GameEvent OnOpponentTacticChange;

	public static event GameEvent OnOpponentAttackStart;
	public static event GameEvent OnOpponentDefenseStart;
	public static event GameEvent OnOpponentIdleStart;

	public static event GameEvent OnPressMission;
	public static event GameEvent OnPlayerWin;
	public static event GameEvent OnStart;

	/// <summary>
	/// Overwritten by InitGame for each level.
	/// </summary>
	public static int MinTroopsCountA = 6;
	public static int MinTroopsCountB = 3;
	public static int MinTroopsCountMany = 7;
	public static bool CharactersCanDie = true;

	public static bool PlaceTutorialFinished {
		get
		{
			return PlayerPrefsX.GetBool(PLACE_TUTORIAL_FINISHED, false);
		}
		set
		{
			PlayerPrefsX.SetBool(PLACE_TUTORIAL_FINISHED, value);
		}
	}
	/// <summary>
	/// Set by ResetGold, called from InitGame and GameController.ClearPlayerCharacters.
	/// </summary>
	public static int Gold;

	public static TacticTypes PlayerTactic;

    public static TacticTypes OpponentTactic;

	/// <summary>
	/// Time scale applied when a battle starts and on resume; 1.5 runs the game half again as fast
	/// as real time.
	/// </summary>
	public static float GameSpeed = 1.5f;

    public static List<CrouchCover> CrouchCoverList;

    public static List<Transform> PlayerGoldCollectors;
	public static List<Transform> PlayerTroops;
    public static List<Transform> PlayerStrongTroops;
	public static List<Transform> PlayerHumanTroops;
	public static List<Transform> PlayerNonHumanTroops;

    public static List<Transform> EnemyGoldCollectors;

    public static List<GameObject> PlayerTargets;
    public static List<GameObject> ZombieTargets;
    public static List<GameObject> ArmyTargets;

    public static List<GameObject> PlayerAllUnits;

	public static List<Transform> EnemyTroops;

	public static List<GameObject> EnemyAllUnits;
    public static List<GameObject> AllyAllUnits;

    public static List<GameObject> PlayerTanks;

    public static LocationInfo LocationInfo;

    public static Sprite EnemyHouseSprite;

	private const string LEVEL = "LEVEL";
	private const string FIRST_LAUNCH = "FIRST_LAUNCH";
    private const string FIRST_MISSION_PRESSED = "FIRST_MISSION_PRESSED";
    private const string TUTORIAL_FINISHED = "TUTORIAL_FINISHEDA";
	private const string PLAYER_COLOR = "PLAYER_COLOR";
	private const string PLAYER_COLOR_SET = "PLAYER_COLOR_SET";
	private const string TAB_SHOWN = "TAB_SHOWN";
	private const string ADDED_FEATURES_SET = "ADDED_FEATURES_SET";
	private const string ADDED_FEATURES = "ADDED_FEATURES";
	private const string PLACE_TUTORIAL_FINISHED = "PLACE_TUTORIAL_FINISHED";
	private const string ZOOM_VALUE = "ZOOM_VALUE";
    public static bool LoggedAppLaunch = false;

    public static int CurrentLocationIndex = 0;
    public const int MaxLevel = 24;
	public const bool Blood = true;

	public static int EnemyUnitColor;
	public const int MaxEnemyUnits = 190;
    public static bool HaveArmy = false;
    public static BackgroundTypes BackgroundType;
    public static bool GameStarted;

    public static bool AdditionalEnemyUnits = false;
    public const float GoldFakeMultiplier = 7.4f;
    public static int ZoomScrollBarAppearLevel = 15;
	public static int EnemyTanks = 0;
    public static int MaxLevelCappedGold = 55;

    public static float LastFPSRecoilTime;
    public static float FPSModeStartTime;
	public static bool FPSMode;

	/// <summary>
	/// Each tab has its own key; for example, index 3 reads TAB_SHOWN3 with false as the default.
	/// </summary>
	public static bool IsTabSquareShown(int index)
	{
		return PlayerPrefsX.GetBool(TAB_SHOWN + index, false);
	}

	public static void SetTabSquareShown(int index)
	{
		PlayerPrefsX.SetBool(TAB_SHOWN + index, true);
	}

    public static void InitGame()
    {
        // ResetGold reads the stored Level, so the gold matches the level being loaded.
        ResetGold();
        AdditionalEnemyUnits = false;
		PlayerTactic = TacticTypes.Defend;
        GameStarted = false;
		HaveArmy = false;
		// Clears the static Manager flags that GameController sets or reads, so a finished level's
		// result does not carry into the next one.
		Manager.gameOver = false;
		Manager.victory = false;

		// Below level 8 the minimums are fixed at 1 and 2. From level 8 on, MinTroopsCountA is a
		// random 2, 3 or 4, since the integer Random.Range excludes its upper bound.
		if (Level < 8)
		{
			MinTroopsCountA = 1;
			MinTroopsCountB = 2;
		}
		else
		{
			MinTroopsCountA = UnityEngine.Random.Range(2, 5);
			MinTroopsCountB = 2;
		}

        // Above level 10 about 30% of levels get HaveArmy, since Random.value must exceed 0.7.
        if (Level > 10 && UnityEngine.Random.value > 0.7f)
        {
            HaveArmy = true;
        }

        PlayerGoldCollectors = new List<Transform>();
		PlayerTroops = new List<Transform>();
		PlayerHumanTroops = new List<Transform>();
		PlayerNonHumanTroops = new List<Transform>();
        EnemyGoldCollectors = new List<Transform>();
		PlayerStrongTroops = new List<Transform>();
		ArmyTargets = new List<GameObject>();
		ZombieTargets = new List<GameObject>();
		PlayerTargets = new List<GameObject>();
		CrouchCoverList = new List<CrouchCover>();
        PlayerGoldCollectors = new List<Transform>();
		PlayerTroops = new List<Transform>();
		EnemyGoldCollectors = new List<Transform>();
		EnemyTroops = new List<Transform>();
        PlayerAllUnits = new List<GameObject>();
        EnemyAllUnits = new List<GameObject>();
        AllyAllUnits = new List<GameObject>();
        CrouchCoverList = new List<CrouchCover>();
        PlayerTanks = new List<GameObject>();
    }

	public static int PlayerColor
	{
		get
		{
			// Defaults to 0 when no color has been saved; SetEnemyColors steers the enemy away
			// from this index.
			return PlayerPrefs.GetInt(PLAYER_COLOR, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PLAYER_COLOR, value);
		}
	}

	public static float ZoomValue
	{
		get
		{
			return PlayerPrefs.GetFloat(ZOOM_VALUE, 0.5f);
		}
		set
		{
			PlayerPrefs.SetFloat(ZOOM_VALUE, value);
		}
	}

	public static bool AddedFeaturesSet
	{
		get
		{
			return PlayerPrefsX.GetBool(ADDED_FEATURES_SET, false);
		}
		set
		{
			PlayerPrefsX.SetBool(ADDED_FEATURES_SET, value);
		}
	}

	public static bool PlayerColorSet 
	{
		get
		{
			return PlayerPrefsX.GetBool(PLAYER_COLOR_SET, false);
		}
		set
		{
			PlayerPrefsX.SetBool(PLAYER_COLOR_SET, value);
		}
	}

	public static bool FirstLaunch
	{
		get
		{
			// Defaults to true, so a missing key counts as the first launch.
			return PlayerPrefsX.GetBool(FIRST_LAUNCH, true);
		}
		set
		{
			PlayerPrefsX.SetBool(FIRST_LAUNCH, value);
		}
	}

    public static bool FirstMissionPressed
    {
        get
        {
            return PlayerPrefsX.GetBool(FIRST_MISSION_PRESSED, false);
        }
        set
        {
            PlayerPrefsX.SetBool(FIRST_MISSION_PRESSED, value);
        }
    }

    public static void OnPressMissionInvoke()
	{
		// The null check skips the call when no handler is subscribed; invoking an empty event
		// would throw.
		if (OnPressMission != null)
		{
			OnPressMission.Invoke();
		}
	}

	public static bool TutorialFinished
	{
		get
		{
            return PlayerPrefsX.GetBool(TUTORIAL_FINISHED, false);
		}
		set
		{
            PlayerPrefsX.SetBool(TUTORIAL_FINISHED, value);
		}
	}

	public static int Level
	{
		get
		{
			// Defaults to 1 and is stored in PlayerPrefs, so GameController's Level++ on a win
			// carries into the reloaded scene.
			return PlayerPrefs.GetInt(LEVEL, 1);
		}
		set
		{
			PlayerPrefs.SetInt(LEVEL, value);
		}
	}

	public static void ResetGold()
	{
        // Gold is 282, plus 6 per level (capped at MaxLevelCappedGold), plus 100 after level 1,
        // plus 300 and 20 per level above level 10; the total is halved on level 1. Level 1 gives
        // 288, halved to 144. Level 5 gives 282+30+100 = 412. Level 20 gives 282+120+800 = 1202.
        // At level 60 the cap holds the 6-per-level part at 330, but the 20-per-level part is
        // uncapped, giving 2212.
        int capGoldLevel = Level;
        int modifier = 0;

        if (capGoldLevel > MaxLevelCappedGold)
        {
            capGoldLevel = MaxLevelCappedGold;
        }

        if (Level > 10)
        {
            modifier += 300 + Level * 20;
        }

        if (Level > 1)
        {
            modifier += 100;
        }

        Gold = 282 + (capGoldLevel * 6) + modifier;
        if (Level == 1)
        {
            Gold = (int)(Gold * 0.5f);
        }
    }

	public static void StartGame()
	{
	}

	public static void AddPlayerTroop(Transform troop, bool isStrong, bool isHuman)
	{
		// This overload registers the troop as a player troop and as a target in ZombieTargets and
		// ArmyTargets, then sorts it into the strong and the human or non-human sublists.
		PlayerTroops.Add (troop);
        ZombieTargets.Add(troop.gameObject);
        ArmyTargets.Add(troop.gameObject);

		if (isStrong)
		{
			PlayerStrongTroops.Add(troop);
		}

		if (isHuman)
		{
			PlayerHumanTroops.Add(troop);
		}
		else
		{
			PlayerNonHumanTroops.Add(troop);
		}
	}

	public static void AddZombieTroop(Transform troop)
	{
		// Zombie troops become targets for the army and the player; army troops become targets for
		// the player and the zombies.
		ArmyTargets.Add(troop.gameObject);
        PlayerTargets.Add(troop.gameObject);
	}

	public static void AddArmyTroop(Transform troop)
	{
		PlayerTargets.Add(troop.gameObject);
        ZombieTargets.Add(troop.gameObject);
	}

	public static void RegisterPlayerTroopDeath(Transform troop)
	{
		// Undoes the three-argument AddPlayerTroop. PlayerAllUnits and AllyAllUnits, which the
		// one-argument overload fills, are left as they are.
		PlayerTroops.Remove(troop);
		ArmyTargets.Remove(troop.gameObject);
        ZombieTargets.Remove(troop.gameObject);

		if (PlayerStrongTroops.Contains(troop))
		{
			PlayerStrongTroops.Remove(troop);
		}

		if (PlayerHumanTroops.Contains(troop))
		{
			PlayerHumanTroops.Remove(troop);
		}

		if (PlayerNonHumanTroops.Contains(troop))
		{
			PlayerNonHumanTroops.Remove(troop);
		}
	}

	public static void AddPlayerTroop(Transform troop)
	{
		// Unlike the other overload, this one files the unit in AllyAllUnits and PlayerAllUnits
		// instead of the target lists and sublists.
		PlayerTroops.Add (troop);
        AllyAllUnits.Add(troop.gameObject);
        PlayerAllUnits.Add(troop.gameObject);
	}

	public static void AddEnemyTroop(Transform troop)
	{
		EnemyTroops.Add (troop);
		EnemyAllUnits.Add (troop.gameObject);
	}

    public static void AddAllyTroop(Transform troop)
    {
        AllyAllUnits.Add(troop.gameObject);
    }

    public static void RegisterAllyTroopDeath(Transform troop)
    {
        AllyAllUnits.Remove(troop.gameObject);
    }

    public static void RegisterEnemyTroopDeath(Transform troop)
	{
		// Removing the last enemy troop empties EnemyTroops, which GameController's next 2-second
		// check treats as a win.
		EnemyTroops.Remove (troop);
		EnemyAllUnits.Remove (troop.gameObject);
	}

	public static void OnPlayerWinInvoke()
	{
		if (OnPlayerWin != null)
		{
			OnPlayerWin.Invoke();
		}
	}

	public static void OnStartInvoke()
	{
		if (OnStart != null)
		{
			OnStart.Invoke();
		}
	}

	/// <summary>
	/// The idle invokers fire the tactic-change event without changing the stored tactic.
	/// </summary>
	public static void OnPlayerSelectIdleInvoke()
	{
        if (OnPlayerTacticChange != null)
        {
			OnPlayerTacticChange.Invoke();
        }

		if (OnPlayerIdleStart != null)
		{
			OnPlayerIdleStart.Invoke();
		}
	}

	public static void OnOpponentSelectIdleInvoke()
	{
        if (OnOpponentTacticChange != null)
		{
			OnOpponentTacticChange.Invoke();
        }

		if (OnOpponentIdleStart != null)
		{
			OnOpponentIdleStart.Invoke();
		}
	}

	public static void OnPlayerSelectDefenseInvoke()
	{
		// The tactic is stored before the events fire, so handlers that read it see the new value.
		// In each invoker the generic change event fires before the specific one.
		PlayerTactic = TacticTypes.Defend;

        if (OnPlayerTacticChange != null)
        {
			OnPlayerTacticChange.Invoke();
		}
		if (OnPlayerDefenseStart != null)
		{
			OnPlayerDefenseStart.Invoke();
		}
	}

	public static void OnPlayerSelectAttackInvoke()
	{
		PlayerTactic = TacticTypes.Attack;

        if (OnPlayerTacticChange != null)
        {
			OnPlayerTacticChange.Invoke();
		}
		if (OnPlayerAttackStart != null)
		{
			OnPlayerAttackStart.Invoke();
		}
	}

	public static void OnOpponentSelectDefenseInvoke()
	{
		OpponentTactic = TacticTypes.Defend;

        if (OnOpponentTacticChange != null)
        {
			OnOpponentTacticChange.Invoke();
		}
		if (OnOpponentDefenseStart != null)
		{
			OnOpponentDefenseStart.Invoke();
		}
	}

	public static void OnOpponentSelectAttackInvoke()
	{
		OpponentTactic = TacticTypes.Attack;

        if (OnOpponentTacticChange != null)
        {
			OnOpponentTacticChange.Invoke();
		}
		if (OnOpponentAttackStart != null)
		{
			OnOpponentAttackStart.Invoke();
		}
	}
}
