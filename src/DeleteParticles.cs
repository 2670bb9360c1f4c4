/*
 * Destroys its game object lifetime seconds after start, one second by default.
 */
using UnityEngine;

public class DeleteParticles : MonoBehaviour {

	public float lifetime = 1f;

	void Start () {
		Destroy (gameObject, lifetime);
	}
}
