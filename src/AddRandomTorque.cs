/*
 * Once at start, spins the assigned rigidbody with a random torque on each axis.
 */
using System;
using UnityEngine;

public class AddRandomTorque : MonoBehaviour
{
    [SerializeField]
    private Rigidbody _rigidBody;
    [SerializeField]
    private int maxForce = 10000;

    private void Start()
    {
        // The integer upper bound is exclusive, so maxForce 10000 gives -10000 to 9999.
        _rigidBody.AddTorque(UnityEngine.Random.Range(-maxForce, maxForce), UnityEngine.Random.Range(-maxForce, maxForce), UnityEngine.Random.Range(-maxForce, maxForce));
    }

    private void Update()
    {

    }
}
