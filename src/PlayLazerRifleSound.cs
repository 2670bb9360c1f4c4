/*
 * Plays the rifle sound when enabled, skipping any enable within 0.3 seconds of the last play.
 */
using UnityEngine;

public class PlayLazerRifleSound : MonoBehaviour
{
    float lastTime;
    private void OnEnable()
    {
        if (Time.timeSinceLevelLoad > lastTime + 0.3f)
        {
            GameSounds.Instance.PlayLazerRifleSound();

            lastTime = Time.timeSinceLevelLoad;
        }
    }
}
