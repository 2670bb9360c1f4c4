/*
 * Rotates the object around its own axes by _rotation degrees per second, every frame.
 */
using UnityEngine;

public class RotateTransformLocal : MonoBehaviour {

	[SerializeField] private Vector3 _rotation;

	private void Start () {
		
	}

	private void Update () {
		transform.Rotate(_rotation * Time.deltaTime, Space.Self);
	}
}
