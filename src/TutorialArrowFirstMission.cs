/*
 * Shows a first-mission tutorial arrow that destroys itself when the tutorial is already finished,
 * when a mission is pressed, or when the main camera moves more than 10 units from its start.
 * Removing the arrow also sets both tutorial flags in GameModel.
 */
using UnityEngine;

public class TutorialArrowFirstMission : MonoBehaviour {

	private Vector3 _cameraStartPos;

	private void OnEnable() {
		GameModel.OnPressMission += SetActiveFalse;
	}

	private void OnDisable() {
		GameModel.OnPressMission -= SetActiveFalse;
	}

	private void Start () 
	{
		_cameraStartPos = Camera.main.transform.position;
		if (GameModel.TutorialFinished) 
		{
			SetActiveFalse();
		}
	}

	private void Update () 
	{
		if (Vector3.Distance(_cameraStartPos, Camera.main.transform.position) > 10.0f) 
		{
			SetActiveFalse();
		}
	}

	private void SetActiveFalse() {
		GameModel.FirstMissionPressed = true;
		GameModel.TutorialFinished = true;
		Destroy(this.gameObject);
	}
}
