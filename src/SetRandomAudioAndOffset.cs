/*
 * On Start, gives the AudioSource a random clip from the list and a random start time inside it;
 * _audioClips needs at least one entry.
 */
using UnityEngine;

public class SetRandomAudioAndOffset : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] _audioClips;

    [SerializeField]
    private AudioSource _audioSource;

    private void Start()
    {
        int index = Random.Range(0, _audioClips.Length);
        _audioSource.clip = _audioClips[index];
        // Copies of the object begin at different points in the clip, and this code only sets the
        // clip and time without starting playback.
        _audioSource.time = Random.Range(0.0f, _audioSource.clip.length);
    }

    private void Update()
    {
    }
}
