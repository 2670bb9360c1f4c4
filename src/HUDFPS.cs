/*
 * Measures the frame rate: counts the frames of each _updateInterval seconds of unscaled time and
 * keeps the last result in fps (AdaptiveTimeScale reads it).
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	[SerializeField]
	private float _updateInterval = 0.5f;

	public float fps;

	private int _frames;
	private float _timer;

	void Update()
	{
		_frames++;
		_timer += Time.unscaledDeltaTime;

		if (_timer >= _updateInterval)
		{
			fps = _frames / _timer;
			_frames = 0;
			_timer = 0f;
		}
	}
}
