/*
 * Spins the object around its Z axis at rotateSpeed degrees per second.
 */
using UnityEngine;

public class Example_2_RandomRotate : MonoBehaviour {
	public float rotateSpeed = 3;

	void Update(){
		transform.Rotate(new Vector3(0, 0, 1), Time.deltaTime * rotateSpeed);
	}
}
