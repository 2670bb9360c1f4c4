/*
 * Fades an AudioSource in while a particle system's emission is enabled and fades it out while
 * emission is disabled. It checks this every frame through a two-state action switch.
 */
using UnityEngine;
using System;

public class SoundsWhenParticlesEmitting : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem _particleSystem;

    [SerializeField]
    private AudioSource _audioSource;

    [SerializeField]
    private Action _action;

    [SerializeField]
    private float _maxVolume = 1.0f;

    // Use this for initialization
    void Start()
    {
        // Starts silent, so the first fade-in begins from zero whatever volume the editor set.
        _audioSource.volume = 0;

        StartActionOff();
    }

    // Update is called once per frame
    void Update()
    {
        _action();
    }

    void StartActionOff()
    {
        _action = ActionOff;
    }

    void StartActionOn()
    {
        _action = ActionOn;
    }

    void ActionOff()
    {
        if (_audioSource.volume > 0)
        {
            // Volume moves by 1 per second in both directions: reaching a _maxVolume of 1 takes
            // about one second.
            _audioSource.volume -= Time.deltaTime;
        }

        // Only the emission module's enabled flag is checked here, not whether any particles are
        // alive.
        if (_particleSystem.emission.enabled == true)
        {
            StartActionOn();
        }
    }

    void ActionOn()
    {
        if (_audioSource.volume < _maxVolume)
        {
            _audioSource.volume += Time.deltaTime;
        }

        if (_particleSystem.emission.enabled == false)
        {
            StartActionOff();
        }
    }

}
