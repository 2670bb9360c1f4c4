/*
 * Plays a random clip from a pool on the first AudioSource that is not playing. The overloads can
 * also set the pitch or move that source to a world position. If every source is busy, the call
 * plays nothing.
 */
using UnityEngine;
using System;

public class SoundsGroup : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] _soundClips;

    [SerializeField]
    private AudioSource[] _audioSource;

    public void PlayRandomSound()
    {
        int index = UnityEngine.Random.Range(0, _soundClips.Length);

        bool isPlaying = false;

        // The isPlaying flag stops the loop from using more than one source, so only the first
        // idle source in array order gets the clip.
        for (int i = 0; i < _audioSource.Length; i++)
        {
            if (_audioSource[i].isPlaying == false)
            {
                if (isPlaying == false)
                {
                    _audioSource[i].clip = _soundClips[index];
                    _audioSource[i].Play();

                    isPlaying = true;
                }
            }
        }
    }

    /// <summary>
    /// Unlike the other overloads, this one skips null source slots.
    /// </summary>
    public void PlayRandomSound(float pitch)
    {
        int index = UnityEngine.Random.Range(0, _soundClips.Length);

        bool isPlaying = false;

        for (int i = 0; i < _audioSource.Length; i++)
        {
            if (_audioSource[i] != null && _audioSource[i].isPlaying == false)
            {
                if (isPlaying == false)
                {
                    _audioSource[i].clip = _soundClips[index];
                    _audioSource[i].Play();
                    // Pitch is applied right after Play, and it stays on that source for any later
                    // call until something sets it again.
                    _audioSource[i].pitch = pitch;

                    isPlaying = true;
                }
            }
        }
    }

    public void PlayRandomSound(Vector3 soundPosition)
    {
        int index = UnityEngine.Random.Range(0, _soundClips.Length);

        bool isPlaying = false;

        for (int i = 0; i < _audioSource.Length; i++)
        {
            if (_audioSource[i].isPlaying == false)
            {
                if (isPlaying == false)
                {
                    _audioSource[i].clip = _soundClips[index];
                    _audioSource[i].Play();
                    // The source's own transform is moved, so it stays at that position until it
                    // is reused.
                    _audioSource[i].transform.position = soundPosition;

                    isPlaying = true;
                }
            }
        }
    }
}
