/*
 * Runs one level as a per-frame state machine: Update calls whichever action delegate is current,
 * and Start sets the formation phase first, so Start must run before Update. OnBattlePlay spawns
 * the enemy army and switches to ActionGame. ActionGame checks every 2 seconds for a win or a
 * loss, and either result schedules sound, UI and a scene reload through delayed Invoke calls. All
 * level state lives in static GameModel fields.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public static GameController Instance = null;
    private Action _action;		
	[SerializeField]
	private Inertia _inertia;
	[SerializeField]
	private MoveCamera _moveCamera;

	private float _gameTime;
	private bool _game1secPassed;
    private static bool _loggedAppStart;
    public GameObject CameraCenter;

    /// <summary>
    /// True only during the second half of each 2-second window counted in ActionGame, for example
    /// from 1 s to 2 s of game time.
    /// </summary>
    public bool Game1SecPassed {
		get {
			return _game1secPassed;
		}
	}

    private bool _win;
    public void OnButtonWin()
    {
        _win = true;
    }

    public void OnButtonReload()
    {
        SceneManager.LoadScene("Empty");
    }

	private void Start()
	{
        // The static flag survives scene reloads, so "Start App" is logged once per run while
        // "Start Level" is logged on every load.
        if (!_loggedAppStart)
        {
            AnalyticsIntegration.LogEvent("Start App");
            _loggedAppStart = true;
        }
        AnalyticsIntegration.LogEvent("Start Level");

        Instance = this;
		Time.timeScale = 1f;
		GameModel.InitGame();
		SetEnemyColors();
		AnalyticsIntegration.Init();
		UnitsRegistry.Init();
		StartActionSetupFormation();
		GameModel.OnStartInvoke();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Invoke("SetNewFeaturesImg", 0.01f);
    }

    private void SetNewFeaturesImg()
    {
    }

	private void SetEnemyColors()
	{
		// Wraps the level onto the material array, then steps past the player's color. With 5
		// materials, level 12 gives 12→7→2, and if the player uses 2 the result becomes 3. Level 9
		// gives 4, and a clash moves it to 5, which wraps to 0.
		int colorIndex = GameModel.Level;

		while (colorIndex >= MaterialsSettings.Instance.Materials.Length)
		{
			colorIndex -= MaterialsSettings.Instance.Materials.Length;
		}

		if (colorIndex < 0)
		{
			colorIndex = 0;
		}

		if (colorIndex == GameModel.PlayerColor)
		{
			colorIndex++;
		}

		if (colorIndex > MaterialsSettings.Instance.Materials.Length - 1)
		{
			colorIndex = 0;
		}

		// random color
		if (GameModel.Level > 21)
		{
			colorIndex = UnityEngine.Random.Range(0, MaterialsSettings.Instance.Materials.Length);
			if (colorIndex == GameModel.PlayerColor)
			{
				colorIndex++;
			}

			if (colorIndex > MaterialsSettings.Instance.Materials.Length - 1)
			{
				colorIndex = 0;
			}
		}

		GameModel.EnemyUnitColor = colorIndex;
	}

	private void Update()
	{
		_action();
	}

	private void StartActionSetupFormation()
	{
		_action = ActionSetupFormation;
	}

	private void ActionSetupFormation()
	{
		GameUI.Instance.UpdateGold();
	}

	private void ActionGame()
	{
		// Accumulates scaled time, so a pause (timeScale 0) freezes the win and loss checks.
		_gameTime += Time.deltaTime;
		_game1secPassed = _gameTime > 1f;
		if (_gameTime > 2f)
		{
			_gameTime = 0f;
			_game1secPassed = false;	

			if (GameModel.EnemyTroops.Count == 0 || (Application.isEditor && Input.GetKeyDown (KeyCode.V)) || _win || Manager.victory) {
				GameModel.OnPlayerWinInvoke();
				GameModel.LocationInfo.IsCompleted = true;
				GameModel.LocationInfo.OnLogLevelComplete();
				// Invoke delays run on scaled time, so at the default battle speed of 1.5 the
				// reload comes after about 3.3 real seconds.
				Invoke("PlayVictorySound", 1f);
				Invoke("SetVictoryUI", 2f);
				Invoke("ReloadLevel", 5f);
				InterstitialIntegration.AllowShowInterstitial = true;
				// Level is stored in PlayerPrefs, so the reloaded scene starts at the next level.
				// Switching to the empty ActionGameWin stops any further checks.
				GameModel.Level++;
				_action = ActionGameWin;
			}
			else if (GameModel.PlayerTroops.Count == 0)
			{
				SetYouLost();
			}
		}
	}

	private void PlayVictorySound()
	{
		GameFactory.CreateGameObject("VictorySound", Vector3.zero);
	}

	private void LateAddAllies()
	{
	}

    public void SetYouLost()
    {
        // Resets the time scale so the 2, 2.3 and 2.5 second delays below run in real seconds even
        // after a pause or at battle speed.
        Time.timeScale = 1f;
        InterstitialIntegration.AllowShowInterstitial = true;
        Invoke("SetYouLostUI", 2f);
        Invoke("ShowInterstitial", 2.3f);
        Invoke("ReloadLevel", 2.5f);
        GameModel.OnOpponentSelectIdleInvoke();
        Manager.gameOver = true;
        _action = ActionGameOver;
    }

    public void OnRestart()
    {
        GameUI.Instance.SetBlackOverlay();
        ReloadLevel();
    }

	private void ShowInterstitial()
	{
	}

	private void SetVictoryUI()
	{
		GameSounds.Instance.PlayVictorySound();

		GameUI.Instance.SetVictoryUI();
	}

	private void SetYouLostUI()
	{
		GameUI.Instance.SetYouLostUI();
	}

	private void ActionGameWin()
	{
	}

	private void ActionGameOver()
	{
	}

	public void ClearPlayerCharacters()
	{
		// Walks backwards because each pass removes entry i from PlayerTroops.
		for (int i = GameModel.PlayerTroops.Count - 1; i >= 0; i--)
		{
			GameObject go = GameModel.PlayerTroops [i].gameObject;
			GameModel.PlayerTroops.Remove(go.transform);
			GameModel.AllyAllUnits.Remove(go);
			GameModel.PlayerAllUnits.Remove(go);
			GameModel.PlayerTanks.Remove(go);
			Destroy(go);
		}

		FormationButtonsVisuals.Instance.RestartButtons();
		GameModel.ResetGold();
		Debug.Log (" GameModel.PlayerTroops = " + GameModel.PlayerTroops.Count);
	}

	public void OnBattlePlay()
    {
        PinchZoom.Instance.enabled = true;


		if (GameModel.Level > 10)
		{
			UnitsRegistry.SetNewCurrentAliens();
		}

		
		// With no troops placed the battle does not start, and the action stays in the formation
		// phase.
		if (GameModel.PlayerTroops.Count == 0)
		{
            NotificationIntegration.ShowNotification("Counter Terror", "Please add some units first! :)", "Okey!");
		}
		else
		{
			GameUI.Instance.SetBlackLoadingTemp();

			GameModel.GameStarted = true;
			Time.timeScale = GameModel.GameSpeed;

			int currentEnemyArmyIndex = GameModel.Level;


			// From level 24 on, the army is 25 with chance 1/2, 26 with 1/4, 27 with 1/8, 28 with
			// 1/16, and otherwise stays at 24 (the remaining 1/16).
			if (currentEnemyArmyIndex >= 24)
			{
				currentEnemyArmyIndex = 24;

				if (UnityEngine.Random.value > 0.5f){
					currentEnemyArmyIndex = 25;
				}
				else if (UnityEngine.Random.value > 0.5f){
					currentEnemyArmyIndex = 26;
				}
				else if (UnityEngine.Random.value > 0.5f){
					currentEnemyArmyIndex = 27;
				}
				else if (UnityEngine.Random.value > 0.5f){
					currentEnemyArmyIndex = 28;
				}
			}

			Vector3 pos = Vector3.zero;
			pos.x += 100f;
			GameFactory.CreateGameObject("EnemyArmies/EnemyArmyLevel" + currentEnemyArmyIndex, pos);		

			GameUI.Instance.SetBattleUI ();
			FormationButtonsVisuals.Instance.HideButtons();
			Invoke ("SetFightOrder", 0.22f);
			_inertia.enabled = true;
			_moveCamera.enabled = true;
			_action = ActionGame;
            GameSounds.Instance.BattleStartSound(1f);
		}
	}

    public void ReloadLevel()
    {
		GameObject go = GameObject.Find ("Music");
		if (go != null){
			go.transform.parent = null;
		}
		CharacterManager.Instance.UnitSelectAction = null;
        SceneManager.LoadScene("Game");
    }

	private void SetFightOrder()
	{
		GameModel.OnPlayerSelectAttackInvoke ();
		GameModel.OnOpponentSelectAttackInvoke ();
	}

	public void OnButtonPause()
	{
		// Time scale 0 also halts ActionGame's timer and any pending Invoke calls until
		// OnButtonResume restores GameSpeed.
		Time.timeScale = 0f;
        _inertia.enabled = false;
        _moveCamera.enabled = false;
		GameUI.Instance.SetPausedUI ();
	}

	public void OnButtonResume()
	{
		Time.timeScale = GameModel.GameSpeed;
		_inertia.enabled = true;
		_moveCamera.enabled = true;

		GameUI.Instance.SetBattleUI ();
	}


}
