/*
 * Spins the spikes while the character attacks and fades a looping audio source in and out at 2
 * volume units per second. Once the volume reaches its maximum, a splat sound plays and the
 * current target's blood prefab spawns at random 0.4 to 0.9 second intervals.
 */
using UnityEngine;
using System;

public class SpikesRotateOnAttack : MonoBehaviour 
{
    [SerializeField] private Vector3 _direction;
    private Action _action;

    [SerializeField] private Character _character;

    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private float _maxVolme = 1f;
    private float _nextSplatSoundTime = 1f;
    private float _splatTimer = 0f;

    private void Start()
    {
        StartActionIdle();
    }

    private void Update()
    {

        _action.Invoke();
    }

    private void StartActionRotate()
    {
        _action = new Action(ActionRotate);
    }

    private void StartActionIdle()
    {
        _action = new Action(ActionIdle);
    }

    private void ActionRotate()
    {
        // This frame still rotates even when the attack has just ended.
        transform.Rotate(_direction * Time.deltaTime, Space.Self);

        // stop rotate when attack ended
        if (_character.IsAttacking == false)
        {
            StartActionIdle();
        }

        // play 'spikes rotating' sound
        if (_audioSource != null)
        {
            if (_audioSource.volume < _maxVolme)
            {
                _audioSource.volume += (Time.deltaTime * 2f);
            }
            else
            {
                // The splat timer only advances when an audio source is present and at full
                // volume.
                _splatTimer += Time.deltaTime;
            }
        }

        // play 'splat sound' & spawn blood 
        if (_splatTimer > _nextSplatSoundTime)
        {
            _splatTimer = 0f;
            // Random.value is 0 to 1, so the next gap is 0.4 to 0.9 seconds, while the first gap
            // is 1 second.
            _nextSplatSoundTime = 0.4f + UnityEngine.Random.value * 0.5f;

            GameSounds.Instance.PlaySplatSounds(transform.position);

            if (_character.currentTarget != null)
            {
                var target = _character.currentTarget.GetComponent<Character>();
                if (target != null)
                {
                    if (target.BloodPrefab != null)
                    {
                        // The blood appears at the spikes' position, not the target's.
                        Instantiate(target.BloodPrefab, transform.position, Quaternion.identity);
                    }

                }
            }
        }
    }

    private void ActionIdle()
    {
        if (_character.IsAttacking)
        {
            StartActionRotate();
        }

        if (_audioSource != null && _audioSource.volume > 0f)
        {
            _audioSource.volume -= (Time.deltaTime * 2f);
        }
    }
}
