/*
 * Maps a 0..1 zoom value from a scrollbar to camera height and pitch, and stores it in
 * GameModel.ZoomValue. Start restores the stored value, forcing 0.8 before the scrollbar's unlock
 * level. It then disables the component, so pinch handling in Update stays off until re-enabled. A
 * two-finger pinch moves the scrollbar.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour {

	public static PinchZoom Instance;

	private Camera _camera;
	[SerializeField]
	private UnityEngine.UI.Scrollbar _slider;

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

	

	private void Start() {
		Debug.Log("PINCHZOOM"+gameObject.name);
		_camera = Camera.main;
		_slider.value = GameModel.ZoomValue;
		Debug.Log ("  _slider.value"+GameModel.ZoomValue);
		SetZoom(_slider.value);
		if (GameModel.Level < GameModel.ZoomScrollBarAppearLevel) {
			_slider.value = 0.8f;
			SetZoom(_slider.value);
		}
		OnSliderChanged();
		Instance = this;
		enabled = false;
		// Calls the parameterless overload by name to reapply the slider value 0.1 s later.
		Invoke("SetZoom", 0.1f);
	}

	private void SetZoom() {
			SetZoom(_slider.value);
	}
	
	
	private void Update () {
		if (Input.touchCount == 2) {
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			Vector2 touchZeroPrevPos = (touchZero.position -touchZero.deltaPosition);
			Vector2 touchOnePrevPos = (touchOne.position -touchOne.deltaPosition);

			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			// Closing fingers make the difference positive and lower the value, zooming out; each
			// pixel moves the value by perspectiveZoomSpeed.
			_slider.value -= deltaMagnitudeDiff*perspectiveZoomSpeed;
			OnSliderChanged();
		}
	}


	/// <summary>
	/// Sets the zoom.
	/// Value between 0.0 (min) to 1.0 (max).
	/// </summary>
	/// <param name="percent">Percent.</param>
	private void SetZoom(float percent) {

		// At 0.8: height is 100 - 70 x 0.8 = 44, the camera sits at (x, 44, -44) and pitch is 42°.
		float height = Mathf.Lerp(100,30,percent);
		float maxAngle = 50;
		float minAngle = 40;
		float angle = Mathf.Lerp(maxAngle,minAngle,percent);

		_camera.transform.position = new Vector3(transform.position.x,height,-height);
		_camera.transform.localEulerAngles = new Vector3(angle,0,0);
	}

	public void OnSliderChanged() {
		SetZoom(_slider.value);
		GameModel.ZoomValue = _slider.value;
		Debug.Log ("  _slider.value"+GameModel.ZoomValue);
	}
}
