/*
 * Each time the object is enabled, restarts the spin at the full _rotation speed. Update then
 * turns the object by that speed and brakes it toward a stop.
 */
using UnityEngine;

public class TurretGattlingRotate : MonoBehaviour 
{
    [SerializeField]
    private Vector3 _rotation;

    [SerializeField]
    private Vector3 _rotationCurrent;

	// Use this for initialization
	void OnEnable () 
    {
        _rotationCurrent = _rotation;
	}

    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        transform.Rotate(_rotationCurrent * Time.deltaTime, Space.Self);

        // Speed falls by 200 degrees per second each second along the vector's length: a start of
        // (0, 0, 1000) stops after 5 seconds.
        _rotationCurrent = Vector3.MoveTowards(_rotationCurrent, Vector3.zero, 200.0f * Time.deltaTime);
	}
}
