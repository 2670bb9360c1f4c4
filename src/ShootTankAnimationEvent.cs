/*
 * Receives the tank's shoot animation event by method name and forwards it to the linked
 * TankCharacterMissilesAnimated component.
 */
using UnityEngine;

public class ShootTankAnimationEvent : MonoBehaviour
{
    [SerializeField]
    private TankCharacterMissilesAnimated _archer;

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
        _archer.OnForceShoot();
    }
}
