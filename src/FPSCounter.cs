/*
 * Displays a smoothed frame rate as a whole number in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{

	float deltaTime = 0.0f;

	[SerializeField]
	private Text _textFps;

	// Update is called once per frame
	void Update ()
	{ 
		// Moving average: each frame closes 10% of the gap, e.g. 0.02 and 0.01 give 0.019.
		deltaTime += (Time.deltaTime	 - deltaTime) * 0.1f;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
		_textFps.text = ((int)fps) + "";
	}
}
