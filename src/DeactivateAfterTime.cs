/*
 * Hides its object once it has stayed active longer than _deactivateTime seconds. OnEnable
 * restarts the count, so a re-enabled object is timed afresh.
 */
using UnityEngine;

public class DeactivateAfterTime : MonoBehaviour {

    [SerializeField]
    private float _timer;
    [SerializeField]
    private float _deactivateTime = .1f;
   
    void OnEnable()
    {
        _timer = 0;
    }
    void Start ()
    {

    }

    // Update is called once per frame
    void Update () 
    {
        _timer += Time.deltaTime;
        if(_timer > _deactivateTime)
        {
            _timer = 0;
            gameObject.SetActive(false);
        }
	}
}
