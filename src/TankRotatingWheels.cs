/*
 * Spins every wheel each frame at a constant rate given in Euler degrees per second.
 */
using UnityEngine;

public class TankRotatingWheels : MonoBehaviour
{
    [SerializeField]
    private Transform[] _wheels;

    [SerializeField]
    private Vector3 _rotateSpeed;

	// Update is called once per frame
	void Update () 
    {
        for (int i = 0; i < _wheels.Length; i++)
        {
            // Rotate uses each wheel's own local axes by default, and multiplying by deltaTime
            // keeps the speed the same at any frame rate.
            _wheels[i].Rotate(_rotateSpeed * Time.deltaTime);
        }
	}
}
