/*
 * Moves the camera rig (refObject) from drags, with a fling that decays after release. The editor
 * branch reads mouse axes and the device branch reads the single touch's pixel delta. Both keep
 * speed as the current motion and avgSpeed as a smoothed drag velocity, which is copied into speed
 * on release. In GameModel.FPSMode the rig pans along x, rises and sinks within a height band and
 * tilts with height; otherwise it pans over x and z. Bounds are tested on this object's position,
 * while moves go to refObject.
 */
using UnityEngine;

public class Inertia : MonoBehaviour {
	
	public Vector3 speed;
	public Vector3 avgSpeed;
	private bool dragging;
	private Vector3 targetSpeedX;
	public float rotationSpeed;
	public float lerpSpeed;
	private Touch theTouch;
	
	public Transform refObject;
	[SerializeField]
	private Transform _minXPos;
	[SerializeField]
	private Transform _maxXPos;
	[SerializeField]
	private Transform _minZPos;
	[SerializeField]
	private Transform _maxZPos;
	public static Inertia Instance;
	[SerializeField]
	private UnityEngine.UI.Text _debugText;
	
	private void Start () {
		dragging = false;

		Instance = this;
	}

	public bool CameraNearEnemyCastle() {
		// True within 7 units of the _maxXPos marker's x; CameraNearPlayerCastle uses 10 units
		// from _minXPos.
		if (transform.position.x > _maxXPos.position.x-7) {
			return true;
		} else {
			return false;
		}
	}

	public bool CameraNearPlayerCastle() {
		if (transform.position.x < _minXPos.position.x+10) {
			return true;
		} else {
			return false;
		}
	}
	
	private bool IsMouseOverJoystick() {
		// True when the pointer is over a UI element or in the lower-left area, at most 30% of the
		// width and half the height.
		if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {
			return true;
		}
		float x = (Input.mousePosition.x)/Screen.width;
		float y = Input.mousePosition.y/Screen.height;
		if (x>0.3f || y > 0.5f) {
			return false;
		} else {
			return true;
		}
		
	}
	
	private bool IsTouchOverJoystick(int touchIndex) {
		// A touch index at or past the current touch count counts as not over the joystick.
		if (touchIndex < Input.touchCount) {
			float x = (Input.touches[touchIndex].position.x)/Screen.width;
			float y = Input.touches[touchIndex].position.y/Screen.height;
			if (x>0.3f || y > 0.5f) {
				return false;
			} else {
				return true;
			}
		} 
		return false;
	}
	
	private void Update () {
		float x = Input.mousePosition.x;
		float y = Input.mousePosition.y;
		float xRatio = x/Screen.width;
		float yRatio = y/Screen.height;
		// Drags start only with the pointer right of the left 10% and below the top 15% of the
		// screen; leaving that area also ends the drag.
		bool inDragArea = xRatio > 0.1f && yRatio < 0.85f;
		float stopOffset = 100f;
		if(Application.isEditor) {
			if (Input.GetMouseButtonUp(0)|| !inDragArea) {
				dragging = false;
			}
			if (Input.GetMouseButtonDown(0) && inDragArea) {
				dragging = true;
			}
			
			if (Input.GetMouseButton(0) && dragging) {
				speed = new Vector3(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y"),0);
				avgSpeed = Vector3.Lerp(avgSpeed,speed,Time.deltaTime*5.0f);
			} else {
				if (dragging) {
					// On release the smoothed drag velocity becomes the fling, which then eases to
					// zero at lerpSpeed.
					speed = avgSpeed;
					dragging = false;
				}
				float stepz = Time.deltaTime*lerpSpeed;
				speed = Vector3.Lerp(speed,Vector3.zero, stepz);
			}
			
			Vector3 refObjectPos = transform.position;
			// Applied every editor frame in both modes, before the mode-specific moves below.
			refObject.Translate(-speed.x,0f,speed.y);
			if (GameModel.FPSMode) {
				// Lets the rig sink at 30 units per second while above 25, but not within 0.2 s of
				// the last recoil.
				if (transform.position.y > 25f && Time.timeSinceLevelLoad > GameModel.LastFPSRecoilTime+0.2f) {
					transform.Translate(0f,-30f*Time.deltaTime,0f);
				}
				
				refObjectPos.x += speed.x;
				refObjectPos.y += speed.y;
				float heightMax = 25f;
				float heightMin = 18f;
				if (speed.x>0) {
					if(refObjectPos.x < _maxXPos.position.x) {
						refObject.Translate(speed.x,0f,0f);
					}
				}
				if (speed.x<0) {
					if(refObjectPos.x > _minXPos.position.x) {
						refObject.Translate(speed.x,0f,0f);
					}
				}
				if (speed.y>0 || SniperRecoil.AddedHeight > 0) {
					// A nonzero SniperRecoil.AddedHeight bypasses the upper height limit.
					if(refObjectPos.y + speed.y < heightMax || SniperRecoil.AddedHeight != 0) {
						refObject.Translate(0f,speed.y+SniperRecoil.AddedHeight,0f);
					}
				} else if (speed.y<0 || SniperRecoil.AddedHeight < 0) {
					if(refObjectPos.y + speed.y > heightMin) {
						refObject.Translate(0f,speed.y+SniperRecoil.AddedHeight,0f);
					}
				}
				
				float maxAngle = 20f;
				float minAngle = 60f;
				// Lerp clamps f to 0..1, so pitch runs from 50° at heightMin down to 10° once
				// height is a fifth of heightMax above it. At 18, f = 1 and pitch is 50°; at 22, f
				// = 1 - (4/25) x 5 = 0.2 and pitch is 18°.
				float f = 1f- ((refObject.position.y - heightMin)/heightMax)*5f;
				refObject.localEulerAngles = new Vector3(Mathf.Lerp(10f,50f,f),0f,0f);
				
			} else {
				refObjectPos.x -= speed.x*0.1f;
				refObjectPos.z -= speed.y*10;
				if (refObjectPos.z > _maxZPos.position.z || refObjectPos.z < _minZPos.position.z) {
					speed.y = 0;
				}
				if (refObjectPos.x < _maxXPos.position.x) {
					if(refObjectPos.x > _minXPos.position.x) {
						refObject.Translate(-speed.x,speed.y*10*Time.deltaTime,speed.y*10*Time.deltaTime);
					}
				}
			}
		} else {
			if (Input.GetMouseButtonDown(0) && inDragArea) {
				dragging = true;
			}
			
			if (Input.touchCount == 1 && dragging && inDragArea) {
				theTouch = Input.GetTouch(0);
				speed = new Vector3(theTouch.deltaPosition.x,theTouch.deltaPosition.y,0);
				float width = Screen.width;
				// Within stopOffset of either x bound the smoothed velocity is reset, so releasing
				// there gives no fling.
				if (transform.position.x < _minXPos.position.x+stopOffset) {
					avgSpeed = Vector3.zero;
				}
				if (transform.position.x > _maxXPos.position.x-stopOffset) {
					avgSpeed = Vector3.zero;
				}
				avgSpeed = Vector3.Lerp(avgSpeed,speed,Time.deltaTime);
			} else {
				if (Input.touchCount == 0 || !inDragArea) {
					if (dragging) {
						speed = avgSpeed;
						dragging = false;
					}
				}
				float step = Time.deltaTime*lerpSpeed;
				// The device fling eases toward zero at lerpSpeed, as in the editor.
				speed = Vector3.Lerp(speed,Vector3.zero, step);
			}
			// For 0.2 s after entering FPS mode all motion is cleared, so a drag in progress does
			// not carry into the new view.
			if (Time.timeSinceLevelLoad < GameModel.FPSModeStartTime+0.2f) {
				speed = Vector3.zero;
				avgSpeed = speed;
			}
			Vector3 refObjectPos = transform.position;
			if (GameModel.FPSMode) {
				float heightMax = 25f;
				float heightMin = 17f;
				if (transform.position.y > 25f && Time.timeSinceLevelLoad > GameModel.LastFPSRecoilTime+0.2f) {
					transform.Translate(0f,-30f*Time.deltaTime,0f);
				}
				
				if (speed.x>0) {
					if(refObjectPos.x < _maxXPos.position.x) {
						// Touch deltas are in pixels, so they are scaled down: 0.03 per pixel
						// sideways and 0.007 per pixel in height.
						refObject.Translate((speed.x*0.03f),0f,0f);
					}
				}
				if (speed.x<0) {
					if(refObjectPos.x > _minXPos.position.x) {
						refObject.Translate((speed.x*0.03f),0f,0f);
					}
				}
				if (speed.y>0 ||SniperRecoil.AddedHeight > 0) {
					if(refObjectPos.y + speed.y*0.007f + SniperRecoil.AddedHeight < heightMax || SniperRecoil.AddedHeight != 0) {
						refObject.Translate(0f,(speed.y*0.007f)+SniperRecoil.AddedHeight,0f);
					}
				} else if (speed.y<0 ||SniperRecoil.AddedHeight < 0) {
					if(refObjectPos.y + speed.y*0.007f+ SniperRecoil.AddedHeight > heightMin) {
						refObject.Translate(0f,(speed.y*0.007f)+SniperRecoil.AddedHeight,0f);
					}
				}
				
				float maxAngle = 10f;
				float minAngle = 60f;
				float f = 1f- ((refObject.position.y - heightMin)/heightMax)*5f;
				refObject.localEulerAngles = new Vector3(Mathf.Lerp(10f,50f,f),0f,0f);
			} else {
				refObjectPos.x -= speed.x*0.1f;
				refObjectPos.z -= speed.y*0.1f;
				refObjectPos.y -= speed.y*0.1f;
				if (refObjectPos.x < _maxXPos.position.x) {
					if(refObjectPos.x > _minXPos.position.x) {
						refObject.Translate(-speed.x*0.1f,0f,0f);
					}
				}
				if (refObjectPos.z < _maxZPos.position.z) {
					if(refObjectPos.z > _minZPos.position.z) {
							refObject.Translate(0f,0f,-speed.y*0.07f);
					}
				}
				// If the object is already past a bound and the drag would push it further, motion
				// stops and the position is snapped onto the bound.
				if (transform.position.x < _minXPos.position.x && speed.x > 0) {
					speed.x = 0;
					avgSpeed = Vector3.zero;
					transform.position = new Vector3(_minXPos.position.x,transform.position.y,transform.position.z);
					
				}
				if (transform.position.x > _maxXPos.position.x && speed.x < 0) {
					speed.x = 0;
					avgSpeed = Vector3.zero;
					transform.position = new Vector3(_maxXPos.position.x,transform.position.y,transform.position.z);
					
				}
				if (transform.position.z < _minZPos.position.z && speed.y > 0) {
					speed.y = 0;
					avgSpeed = Vector3.zero;
					transform.position = new Vector3(transform.position.x,transform.position.y,_minZPos.position.z);
					
				}
				if (transform.position.z > _maxZPos.position.z && speed.y < 0) {
					speed.y = 0;
					avgSpeed = Vector3.zero;
					transform.position = new Vector3(transform.position.x,transform.position.y,_maxZPos.position.z);
					
				}
			}
		}
		
	}
}
