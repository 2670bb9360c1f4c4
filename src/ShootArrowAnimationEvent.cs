/*
 * Receives the shoot and stop animation events by method name and passes them on to the linked
 * archer component.
 */
using UnityEngine;

public class ShootArrowAnimationEvent : MonoBehaviour
{
    [SerializeField]
    private archer _archer;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnShoot()
    {
        _archer.ShootVisualArrow();
    }

    public void OnStop()
    {
        _archer.ForceStopShooting();
    }
}
