/*
 * Singleton that switches the battle scene's screens. Start covers the view with the black loading
 * overlay, hides the zoom scrollbar before its unlock level and shows the mission number. Each
 * Set…UI call hides the game, battle and pause panels, then shows one panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour {

	[SerializeField]
	private GameObject _gameUI;
	[SerializeField]
	private Text _goldText;
	[SerializeField]
	private GameObject _victoryUI;
	[SerializeField]
	private GameObject _youLostUI;
	[SerializeField]
	private GameObject _battleUI;
	[SerializeField]
	private GameObject _pauseUI;
	[SerializeField]
	private GameObject _blackLoadingOverlay;
	/// <summary>
	/// Assigned in Start, so it is unset for any caller that runs before this component's Start.
	/// </summary>
	public static GameUI Instance;
	[SerializeField]
	private Text _levelText;

	public void SetBlackLoadingTemp() {
		_blackLoadingTemp.SetActive(true);
	}

	[SerializeField]
	private GameObject _blackLoadingTemp;

	public GameObject NewFeaturesImg;
	[SerializeField]
	private GameObject _zoomScrollBar;

	
	private void Start () {
		_blackLoadingOverlay.SetActive(true);
		_blackLoadingTemp.SetActive(false);
		Instance = this;
		if (GameModel.Level < GameModel.ZoomScrollBarAppearLevel) {
			_zoomScrollBar.SetActive(false);
		}
		_levelText.text = "Mission " + GameModel.Level; 
	}


	private void Update () {
	
	}

	public void SetBlackOverlay() {
		if (_blackLoadingOverlay != null) {
			_blackLoadingOverlay.SetActive(true);
		}

	}

	private void DisableUI() {
		_gameUI.SetActive(false);
		_battleUI.SetActive(false);
		_pauseUI.SetActive(false);
	}

	public void UpdateGold() {
		// Gold is scaled by 7.4 and truncated toward zero, so 10 gold shows as 74.
		_goldText.text = ((int) (GameModel.Gold*GameModel.GoldFakeMultiplier)).ToString();
	}

	public void SetBattleUI() {
		DisableUI();
		_gameUI.SetActive(false);
		_battleUI.SetActive(true);
	}

	
	public void SetVictoryUI() {
		// DisableUI leaves the victory and defeat panels as they are, so once shown they stay
		// visible.
		DisableUI();
		_victoryUI.SetActive(true);
	}

	public void SetYouLostUI() {
		DisableUI();
		_youLostUI.SetActive(true);
	}

	public void SetPausedUI() {
		DisableUI();
		_pauseUI.SetActive(true);
	}

}
