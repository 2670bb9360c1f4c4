/*
 * Runs one of two per-frame actions through _action. One is a no-op. The other starts one second
 * after Init if the tutorial is unfinished and shows the placement hint until the player has more
 * than two troops; it then hides the hint and marks the tutorial finished.
 */
using UnityEngine;

public class PlaceTutorial : MonoBehaviour {

	[SerializeField]
	private GameObject _visualsPlaceTutorial;
	private System.Action _action;
	public static PlaceTutorial Instance;

	private void Start () {
		
		_visualsPlaceTutorial.SetActive(false);
		_action = ActionNoAction;
		Instance = this;
	}

	public void Init() {
		if (!GameModel.PlaceTutorialFinished) {
			Invoke("StartActionTutorial",1f);
		}
	}

	private void Update () {
		_action();
	}

	private void StartActionTutorial() {
		_action = ActionTutorial;
		_visualsPlaceTutorial.SetActive(true);
	}

	private void ActionNoAction() {
		
	}

	private void ActionTutorial() {
		if (GameModel.PlayerTroops.Count > 2) {
			_visualsPlaceTutorial.SetActive(false);
			_action = ActionNoAction;
			GameModel.PlaceTutorialFinished = true;
		}
	}
}
