/*
 * Every 0.13 seconds, turns _gameObjectToOrient to look at where this object stood at the previous
 * tick, then records the current position for the next tick.
 */
using UnityEngine;

public class OrientOnDirection : MonoBehaviour {

    [SerializeField]
    Transform _gameObjectToOrient;

    Vector3 _oldPos;	// Use this for initialization
	void Start ()
    {
        _oldPos = transform.position;

        InvokeRepeating("UpdateOrientation",0, .13f);

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void UpdateOrientation()
    {
        _gameObjectToOrient.LookAt(_oldPos);
        _oldPos = transform.position;
    }
}
