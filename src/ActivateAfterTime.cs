/*
 * Hides the referenced object at start, then re-enables it after the given delay.
 */
using UnityEngine;

public class ActivateAfterTime : MonoBehaviour {

	[SerializeField]
	private GameObject _objectToActivate;

	[SerializeField]
	private float _time = 0.05f;

	void Start () {
		_objectToActivate.SetActive (false);
		Invoke ("Activate",_time);
	}

	void Activate () {
		if (_objectToActivate != null) {
			_objectToActivate.SetActive(true);
		}
	}
}
