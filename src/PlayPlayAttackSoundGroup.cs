/*
 * When enabled, plays an attack sound from the configured group at a random pitch, at most once
 * per 0.2 seconds of level time.
 */
using UnityEngine;

public class PlayPlayAttackSoundGroup : MonoBehaviour
{
    [SerializeField]
    private int _soundsGroup;

    [SerializeField]
    private float _pitchMin = 0.8f;

    [SerializeField]
    private float _pitchAddRandomMultiplier = 0.4f;

    float lastTime;

    private void OnEnable()
    {
        if (Time.timeSinceLevelLoad > lastTime + 0.2f)
        {
            // Pitch runs from _pitchMin to _pitchMin plus the multiplier, so the defaults give 0.8
            // to 1.2.
            GameSounds.Instance.PlayAttackSound(_soundsGroup, _pitchMin + Random.value * _pitchAddRandomMultiplier);
            lastTime = Time.timeSinceLevelLoad;
        }    
    }
   
    
}
