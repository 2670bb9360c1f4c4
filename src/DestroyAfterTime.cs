/*
 * Destroys its object once more than TimerMax seconds of scaled game time have passed since it
 * began updating.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour 
{
	float _timer;
	public float TimerMax = 5f;
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		_timer += Time.deltaTime;
		if(_timer > TimerMax)
		{
			Destroy(gameObject);
		}
	}
}
