/*
 * Relays an OnShoot call, such as one raised by an animation, to the linked Character's attack
 * sound.
 */
using UnityEngine;

public class AttackSoundAnimationEvent : MonoBehaviour
{
    [SerializeField] Character _character;

    private void Start()
    {
    }

    private void Update()
    {

    }

    public void OnShoot()
    {
        _character.PlayAttackSound();
    }
}
