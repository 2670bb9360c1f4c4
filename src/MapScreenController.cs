/*
 * Drives the world-map scene. On start it forces English, sets audio, frame rate and quality,
 * builds the mission catalogue and shows the saved zone, announcing a newly unlocked next zone
 * once. Changing zones swaps one prefab instance per zone behind a short fade. Location buttons
 * put the chosen mission into the objectives panels. _activeZoneIndex, _activeLocation and
 * _locationIndex hold the current selection, which OnButtonStartMission copies into GameModel
 * before loading the colour choice (which goes on to "Game") after the fade.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using TMPro;

public class MapScreenController : MonoBehaviour {

	[SerializeField] LocationObjectivesUIOnMap _locationObjectivesUIOnMap;
	[SerializeField] LocationObjectivesUIOnMapNew _locationObjectivesUIOnMapNew;

	/// <summary>
	/// The location handlers set this; OnButtonStartMission hands whatever it holds to GameModel.
	/// </summary>
	LocationInfo _activeLocation;
	[SerializeField] TextMeshProUGUI _textCollectedStars;
	[SerializeField] TextMeshProUGUI _textZoneName;
	[SerializeField] Animator _fadeToBlack;

	private GameObject _activeZoneGameObject;
	private int _activeZoneIndex;

	/// <summary>
	/// Assigned in Start, so it stays null until this controller's Start has run.
	/// </summary>
	public static MapScreenController Instance;
	[SerializeField] Camera _mapCamera;

	[SerializeField] TextMeshProUGUI _textZoneLocked;
	[SerializeField] GameObject _zoneLockedUI;
	[SerializeField] NotificationWindow _notificationWindow;

	[SerializeField] AudioSource _selectZoneAudio;
	[SerializeField] AudioSource _zoneUnlockedAudio;
	[SerializeField] PrivacyPolicy _privacyPolicy;
	[SerializeField] public Transform SelectCircle;

    private int _locationIndex;

    void Start () {
		//Set English Language as default
		string defaultLanguage = "EN";
		// The language is read before switching, so the comparison sees the player's previous
		// language; the scene reloads only when that language was not EN.
		string currentLanguage = Language.CurrentLanguage ().ToString ();
        Language.SwitchLanguage (defaultLanguage);
        if (currentLanguage!= defaultLanguage)
        {
	        SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	        return;
        }

		AnalyticsIntegration.Init ();

		Instance = this;

		//Set Volume
		if (Application.isEditor)
		{
			// The editor plays at half the device volume: 0.25 against 0.5.
			AudioListener.volume = 0.25f;
		}
		else
		{
			AudioListener.volume = 0.5f;
		}

		// The flag is cleared right after logging, so the first-launch event is sent only while it
		// is still set.
		if (GameModel.FirstLaunch)
		{
			AnalyticsIntegration.LogEvent("First Launch!");
			GameModel.FirstLaunch = false;
		}

		if (!GameModel.LoggedAppLaunch)
		{
			GameModel.LoggedAppLaunch = true;
		}

		AnalyticsIntegration.LogEvent("Loaded Map Screen");

		Application.targetFrameRate = 60;
		QualitySettings.SetQualityLevel(0);

        Time.timeScale = 1;

		// Init must run before SetZone and the unlock check, which read ZoneNames and the mission
		// lists; later calls return at once.
		LocationMissionRegistry.Init();
		// GameModel.Level holds the last shown zone index, so the map reopens on the zone the
		// player left; a level past the last zone, or a locked zone, opens the highest open zone.
		_activeZoneIndex = Mathf.Min(GameModel.Level, LocationMissionRegistry.ZoneNames.Length - 1);
		while (LocationMissionRegistry.IsZoneLocked(_activeZoneIndex))
			_activeZoneIndex--;
        SetZone(_activeZoneIndex);

		// The bounds test keeps _activeZoneIndex + 1 inside ZoneNames, so zone 3 never checks.
		// Example: five missions done in zone 0 meet the minimum of 5 for zone 1, so the notice
		// shows once, its flag is saved and the map jumps to zone 1.
		if (_activeZoneIndex < LocationMissionRegistry.ZoneNames.Length - 1 
			&& !LocationMissionRegistry.IsZoneLocked(_activeZoneIndex + 1)
			&& !LocationMissionRegistry.IsZoneUnlockedNotificationShowed(_activeZoneIndex +1))
		{
			int nextIndex = _activeZoneIndex + 1;
			_notificationWindow.ShowNotification(Language.Get("UNLOCKED_A") + " " + LocationMissionRegistry.ZoneNames[nextIndex] + " !");
			LocationMissionRegistry.SetZoneUnlockedNotificationShowed(nextIndex);
			// Saving the new index makes the next visit open on the unlocked zone.
			GameModel.Level = nextIndex;
			SetZone(nextIndex);

			_zoneUnlockedAudio.Play();         
		}

		_fadeToBlack.gameObject.SetActive(false);
	}
	
	void Update () {
		// Unity also reports the Android back button as Escape, so back quits the app from the
		// map.
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.Quit();
		}

		
    }

    #region  Swipe Zones

    /// <summary>
    /// Switch zone
    /// </summary>
    public void OnButtonNextZone () {
		// Wraps over four zones, so 3 goes to 0. The index changes now, but the prefab swap waits
		// for UpdateZone so the fade covers it.
		_activeZoneIndex = _activeZoneIndex + 1 < 4 ? _activeZoneIndex + 1 : 0;
		
		_fadeToBlack.gameObject.SetActive(true);
		_fadeToBlack.Play("FadeInBlack", 0, 0f);

		// UpdateZone at 0.1 s swaps the zone under the fade and StopFade at 0.4 s hides the
		// overlay. Invoke finds both by name, so renaming those methods means changing these
		// strings too.
		Invoke("UpdateZone", 0.1f);
		Invoke("StopFade", 0.4f);

		_selectZoneAudio.Play();
	}

	/// <summary>
	/// Switch zone
	/// </summary>
	public void OnButtonPreviousZone () {
		// Wraps backward, so 0 goes to 3.
		_activeZoneIndex = _activeZoneIndex - 1 >= 0 ? _activeZoneIndex - 1 : 3;
		
		_fadeToBlack.gameObject.SetActive(true);
		_fadeToBlack.Play("FadeInBlack", 0, 0f);

		Invoke("UpdateZone", 0.1f);
		Invoke("StopFade", 0.4f);

		_selectZoneAudio.Play();
	}

	private void StopFade() 
	{
		_fadeToBlack.gameObject.SetActive(false);
	}

	private void UpdateZone() 
	{
		SetZone(_activeZoneIndex);
	}
    #endregion

    #region Set Zone

    /// <summary>
    /// Setting of zone. Ui contet, collected, name and stars
    /// </summary>
    /// <param name="zoneIndex"></param>
    private void SetZone(int zoneIndex) 
	{
		// Destroying the previous zone instance first keeps only one zone prefab in the scene.
		Destroy(_activeZoneGameObject);

		bool isLocked = LocationMissionRegistry.IsZoneLocked(zoneIndex);
		_activeZoneIndex = zoneIndex;

		// Moves the selection marker to (1000,1000,1000), clearing the previous zone's highlight.
		SelectCircle.transform.position = new Vector3(1000, 1000, 1000);

        // The prefab path ends in the zone index, e.g. MapZone2 for zone 2; Init hides the
        // location buttons when the zone is locked.
        _activeZoneGameObject = GameFactory.CreateGameObject("MenuMap/ZonesNewUI/MapZone" + _activeZoneIndex, Vector3.zero);
		_activeZoneGameObject.GetComponent<MapZoneUI>().Init(_mapCamera, isLocked);

		int starsCollected = LocationMissionRegistry.GetStarsCount(_activeZoneIndex);
		Debug.Log("starsCollected = " + starsCollected);
		int starsMax = LocationMissionRegistry.GetStarsMax (_activeZoneIndex);
		// Stars are completed missions, so zone 0 with three missions done shows 3/7.
		_textCollectedStars.text = starsCollected + "/" + LocationMissionRegistry.GetStarsMax (_activeZoneIndex);
		_textZoneName.text = LocationMissionRegistry.ZoneNames [_activeZoneIndex];

		CloseObjectivesUI();

		_zoneLockedUI.SetActive(false);
		
		// IsZoneLocked(0) is always false, so this branch runs only for zones 1 to 3 and
		// _activeZoneIndex - 1 stays a valid index.
		if (isLocked) {
			bool prevZoneLocked = LocationMissionRegistry.IsZoneLocked(_activeZoneIndex - 1);
			_zoneLockedUI.SetActive(true);
			// When the previous zone is locked too, the text names only that zone. Otherwise it
			// gives the stars still needed, e.g. a minimum of 5 with 3 collected gives 2.
			if (prevZoneLocked) {
				_textZoneLocked.text = Language.Get("GET_MORE_STARS_IN") + " " + LocationMissionRegistry.ZoneNames[_activeZoneIndex - 1] + " " + Language.Get("FIRST");
			} else {
				int starsNeeded = LocationMissionRegistry.GetNeededStarsToUnlockZone(_activeZoneIndex);
				// The singular and plural texts differ only in the MORE_STAR_IN or MORE_STARS_IN
				// key.
				if (starsNeeded == 1) {
					_textZoneLocked.text = Language.Get("GET") + " " + starsNeeded + " " + Language.Get("MORE_STAR_IN") + " " + LocationMissionRegistry.ZoneNames[_activeZoneIndex - 1] + " " + Language.Get("FIRST");
				} else {
					_textZoneLocked.text = Language.Get("GET") + " " + starsNeeded + " " + Language.Get("MORE_STARS_IN") + " " + LocationMissionRegistry.ZoneNames[_activeZoneIndex - 1] + " " + Language.Get("FIRST");
				}
			}
		}

	}
	#endregion

    #region Location

    /// <summary>
    /// Setting objectives of location
    /// </summary>
    /// <param name="zone"></param>
    /// <param name="index"></param>
    public void OnPressLocationButton(int zone, int index) {
        // Locked locations show the stars-needed view and unlocked ones show objectives and close
        // the privacy banner; _locationIndex is kept for OnButtonStartMission.
        bool isLocked = LocationMissionRegistry.GetIsLocationLocked(zone, index);
        _activeLocation = LocationMissionRegistry.GetLocationInfo(zone, index);
        _locationIndex = index;
        if (isLocked) {
            _locationObjectivesUIOnMap.SetNeedMoreStars(_activeLocation, zone);
        } else {
            _locationObjectivesUIOnMap.SetObjectives(_activeLocation);

            _privacyPolicy.ClosePolicyBannerGUI();
        }
        _selectZoneAudio.Play();
    }

    /// <summary>
    /// Setting objectives of location for new UI
    /// </summary>
    /// <param name="zone"></param>
    /// <param name="index"></param>
    /// <param name="missionImage"></param>
    public void OnPressLocationButtonNewUI(int zone, int index, Sprite missionImage) {
        bool isLocked = LocationMissionRegistry.GetIsLocationLocked(zone, index);
        _activeLocation = LocationMissionRegistry.GetLocationInfo(zone, index);
        _locationIndex = index;
        if (isLocked) { 
            // Locked missions still use the _locationObjectivesUIOnMap panel for the stars-needed
            // view.
            _locationObjectivesUIOnMap.SetNeedMoreStars(_activeLocation, zone);
        } else {
            _locationObjectivesUIOnMapNew.SetObjectives(_activeLocation, index, missionImage);

            _privacyPolicy.ClosePolicyBannerGUI();
        }
        _selectZoneAudio.Play();
    }

    /// <summary>
    /// CLose Info panel about location
    /// </summary>
    public void CloseObjectivesUI() 
	{
		_locationObjectivesUIOnMap.CloseObjectives();
	}

	/// <summary>
	/// Start mission
	/// </summary>
	public void OnButtonStartMission() 
	{
        // The mission, zone and location index go into GameModel before the scene changes, so the
        // Game scene can read them.
        GameModel.LocationInfo = _activeLocation;
        GameModel.Level = _activeZoneIndex;
        GameModel.CurrentLocationIndex = _locationIndex;
        Debug.Log("MapScreenController OnButtonStartMission");
		_fadeToBlack.gameObject.SetActive(true);
		_fadeToBlack.Play("FadeBlack", 0, 0f);

		_selectZoneAudio.Play();

		// Loading waits 1 s so the FadeBlack animation can play.
		Invoke("LoadCharacterCustomization", 1f);
	}
	#endregion

	/// <summary>
	/// Not Used in this project
	/// </summary>
	private void CreateObjectivesUI() 
	{
		GameFactory.CreateGameObject("FullScreenObjectiveUI", new Vector3(100f, 100f, 100f));
	}

	/// <summary>
	/// Start new scene
	/// </summary>
	private void LoadGameScene() 
	{
		SceneManager.LoadScene("Game");
	}

	private void LoadCharacterCustomization ()
	{
		SceneManager.LoadScene("CharacterCustomization");
	}

	public void LoadOutro() {
		SceneManager.LoadScene("Outro0");
	}
}
