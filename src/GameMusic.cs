/*
 * Eases the music volume toward 0.4 when the level starts and toward 0.1 after a player win,
 * driven by static GameModel events.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour
{
	[SerializeField]
	private AudioSource _audio;

	private float _targetVolume = 0.4f;

	private void OnEnable()
	{
		GameModel.OnPlayerWin += OnWin;
		GameModel.OnStart += OnStart;
	}

	private void OnDisable()
	{
		GameModel.OnPlayerWin -= OnWin;
		GameModel.OnStart -= OnStart;
	}

	private void OnWin()
	{
		_targetVolume = 0.1f;
	}

	private void OnStart()
	{
		_targetVolume = 0.4f;
	}

	private void Update()
	{
		// Moving from 0.4 to 0.1 takes 0.6 s of scaled time.
		_audio.volume = Mathf.MoveTowards(_audio.volume, _targetVolume, 0.5f * Time.deltaTime);
	}
}
