/*
 * Pushes one chosen rigidbody with the same force on all three world axes whenever
 * AddExplosiveForce is called.
 */
using UnityEngine;

public class RagdollController : MonoBehaviour
{

    [SerializeField]
    private Rigidbody _forceAddPoint;

    [SerializeField]
    private int force = 10000;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddExplosiveForce()
    {
        if (_forceAddPoint != null)
        {
            // Uses the default force mode, so with the default 10000 each world axis receives that
            // force for the next physics step.
            _forceAddPoint.AddForce(force, force, force);
        }
    }
}
