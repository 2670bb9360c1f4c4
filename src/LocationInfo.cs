/// <summary>
/// Holds one mission's settings (background, castles, unlock threshold, text, unit types, starting
/// gold) and its saved completion state. Completion and the one-time analytics flag are stored in
/// PlayerPrefs through PlayerPrefsX, keyed by the unique prefs name, so two entries with the same
/// name share progress. LocationMissionRegistry builds every instance and counts IsCompleted to get
/// stars, and the map screen reads StarsToUnlock to lock locations.
/// </summary>
public class LocationInfo
{
    private int _backgroundIndex;
    private int _playerCastleIndex;
    private int _opponentCastleIndex;

    /// <summary>
    /// The number of completed missions in the same zone needed before this location opens, checked
    /// in LocationMissionRegistry.GetIsLocationLocked.
    /// </summary>
    private int _starsToUnlock;
    /// <summary>
    /// Builds the PlayerPrefs keys; the registry names follow a zone_index pattern such as 0_3.
    /// </summary>
    private string _uniquePrefsName;

    private const string COMPLETE = "COMPLETE";
    private const string LOCKED = "LOCKED";
    private const string LOG_COMPLETE = "LOG_COMPLETE";

    private string _missionText;
    private int _playerAvailableUnitTypes;
    private int _playerStartGold;
    private bool _showUnitActionsDarkBackground;
    private int _opponentStartGold;

	/// <summary>
	/// Default constructor without opponent gold settings
	/// </summary>
	/// <param name="prefsUniqueName"></param>
	/// <param name="backgroundIndex"></param>
	/// <param name="playerCastleIndex"></param>
	/// <param name="opponentCastleIndex"></param>
	/// <param name="starsToUnlock"></param>
	/// <param name="missionText"></param>
	/// <param name="playerAvailableUnitTypes"></param>
	/// <param name="playerStartGold"></param>
	/// <param name="showUnitActionsDarkBackground"></param>
    public LocationInfo(string prefsUniqueName, int backgroundIndex, int playerCastleIndex, int opponentCastleIndex, int starsToUnlock, 
							string missionText, int playerAvailableUnitTypes, int playerStartGold, bool showUnitActionsDarkBackground)
	{
		_backgroundIndex = backgroundIndex;
		_playerCastleIndex = playerCastleIndex;
		_opponentCastleIndex = opponentCastleIndex;
		_starsToUnlock = starsToUnlock;
		_uniquePrefsName = prefsUniqueName;
		_missionText = missionText;
		_playerAvailableUnitTypes = playerAvailableUnitTypes;
		_playerStartGold = playerStartGold;
		_showUnitActionsDarkBackground = showUnitActionsDarkBackground;
		// This form sets opponent gold to 100; only the ten-argument constructor sets it
		// otherwise, as mission 3_4 does with 400.
		_opponentStartGold = 100;
	}

    /// <summary>
    /// New construcator with new param - opponentStartGold
    /// </summary>
    /// <param name="prefsUniqueName"></param>
    /// <param name="backgroundIndex"></param>
    /// <param name="playerCastleIndex"></param>
    /// <param name="opponentCastleIndex"></param>
    /// <param name="starsToUnlock"></param>
    /// <param name="missionText"></param>
    /// <param name="playerAvailableUnitTypes"></param>
    /// <param name="playerStartGold"></param>
    /// <param name="showUnitActionsDarkBackground"></param>
    /// <param name="opponentStartGold"></param>
    public LocationInfo(string prefsUniqueName, int backgroundIndex, int playerCastleIndex, int opponentCastleIndex, int starsToUnlock, 
		string missionText, int playerAvailableUnitTypes, int playerStartGold, bool showUnitActionsDarkBackground, int opponentStartGold)
    {
        // Same assignments as the nine-argument form, plus an opponentStartGold chosen by the
        // caller.
        _backgroundIndex = backgroundIndex;
        _playerCastleIndex = playerCastleIndex;
        _opponentCastleIndex = opponentCastleIndex;
        _starsToUnlock = starsToUnlock;
        _uniquePrefsName = prefsUniqueName;
        _missionText = missionText;
        _playerAvailableUnitTypes = playerAvailableUnitTypes;
        _playerStartGold = playerStartGold;
        _showUnitActionsDarkBackground = showUnitActionsDarkBackground;
        _opponentStartGold = opponentStartGold;
    }

    #region Complete Logger

    /// <summary>
    /// Write to analytics completed level of missions
    /// </summary>
    public void OnLogLevelComplete()
    {
        // The key is LOG_COMPLETE followed by the name, e.g. LOG_COMPLETE0_3, so the Completed
        // event is sent once per mission while the prefs last, and replays send nothing.
        if (!PlayerPrefsX.GetBool(LOG_COMPLETE + _uniquePrefsName, false))
        {
            AnalyticsIntegration.LogEvent("Completed " + _uniquePrefsName);
            PlayerPrefsX.SetBool(LOG_COMPLETE + _uniquePrefsName, true);
        }
    }
    #endregion
    #region Getters

    public int PlayerStartGold
    {
        get { return _playerStartGold; }
    }

    public int OpponentStartGold
    {
        get { return _opponentStartGold; }
    }

    public int PlayerAvailableUnitTypes
    {
        get { return _playerAvailableUnitTypes; }
    }

    public int StarsToUnlock
    {
        get { return _starsToUnlock; }
    }

    public int BackgroundIndex
    {
        get { return _backgroundIndex; }
    }

    public int PlayerCastleIndex
    {
        get { return _playerCastleIndex; }
    }

    public int OpponentCastleIndex
    {
        get { return _opponentCastleIndex; }
    }

    public string MissionText
    {
        get { return _missionText; }
    }

    public bool ShowUnitActionsDarkBackground
    {
        get { return _showUnitActionsDarkBackground; }
    }

	public bool IsCompleted {
		get {
			// Here the name comes first, e.g. 0_3COMPLETE, the reverse order of the log key; a key
			// that was never saved reads as false.
			return PlayerPrefsX.GetBool(_uniquePrefsName + COMPLETE, false);
		}
		set {
			// Writing true adds one star to the zone total, which can open later locations and the
			// next zone.
			PlayerPrefsX.SetBool(_uniquePrefsName + COMPLETE, value);
		}
	}

    #endregion
}
