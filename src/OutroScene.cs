/*
 * Plays one outro step on timers: it hides the fade object, shows it after _startFadeTime (2.5 s
 * by default), then loads _nextSceneName after _startNextSceneTime (7 s). Outro scenes chain to
 * each other by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OutroScene : MonoBehaviour {

	[SerializeField] private GameObject _fade;

	[SerializeField] private float _startFadeTime = 2.5f;
	[SerializeField] private float _startNextSceneTime = 7.0f;
	[SerializeField] private string _nextSceneName = "Outro1";

	private void Start () {
		if (_fade != null) {
			_fade.SetActive(false);
		}
		Invoke("StartFade", _startFadeTime);
		Invoke("LoadNextScene", _startNextSceneTime);
	}

	private void Update () {
	}

	private void StartFade() {
		if (_fade != null) {
			_fade.SetActive(true);
		}
	}

	private void LoadNextScene() {
		SceneManager.LoadScene(_nextSceneName);
	}
}
