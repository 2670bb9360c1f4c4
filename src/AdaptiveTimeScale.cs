/*
 * Samples HUDFPS three times in the first two seconds. If the average falls below 25, it lowers
 * the resolution, sets GameModel.GameSpeed to 1 and disables anti-aliasing.
 */
using UnityEngine;
#pragma warning disable 219
public class AdaptiveTimeScale : MonoBehaviour {

	[SerializeField]
	private HUDFPS _fps;
	/// <summary>
	/// Static, so only the first instance in an app run performs the check.
	/// </summary>
	private static bool _inited = false;

	private float fps1;
	private float fps2;
	private float fps3;
	private int _minFps = 25;
	// Use this for initialization
	void Start () {
		if (_inited) return;
		Invoke("FpsCheck1", 1f);
		Invoke("FpsCheck2", 1.5f);
		Invoke("FpsCheck3", 2f);
		_inited = true;
	}

	void FpsCheck1()
	{
		fps1 = _fps.fps;
	}
	void FpsCheck2()
	{
		fps2 = _fps.fps;
	}

	void FpsCheck3()
	{
		fps3 = _fps.fps;

		var avg = (fps1 + fps2 + fps3) / 3f;
		if(avg < _minFps)
		{
			// Scales each side to 40%: 1920x1080 becomes 768x432.
			Screen.SetResolution((int)(Screen.width * .4f), (int)(Screen.height * .4f), true);
			GameModel.GameSpeed = 1f;
			QualitySettings.antiAliasing = 0;
		}
	}
}
