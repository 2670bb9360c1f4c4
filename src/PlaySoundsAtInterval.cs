/*
 * Plays an attack sound from the serialized group each time a per-frame timer passes a randomly
 * chosen limit, then picks a new limit.
 */
using UnityEngine;

public class PlaySoundsAtInterval : MonoBehaviour 
{
    [SerializeField] private int _soundsGroup;
    private float _timer = 0f;
    private float _timerMaxCurrent;
    [SerializeField] private float _timerMin = 3f;
    [SerializeField] private float _timerMax = 7f;

    private void Start()
    {
        // This is the integer overload, so the first delay is 1, 2 or 3 seconds.
        _timerMaxCurrent = Random.Range(1, 4);
    }

    private void Update()
    {
        _timer += Time.deltaTime;
        if (_timer > _timerMaxCurrent)
        {
            GameSounds.Instance.PlayAttackSound(_soundsGroup, 1f);
            NextTimer();
        }
    }

    private void NextTimer()
    {
        _timer = 0f;
        _timerMaxCurrent = Random.Range( _timerMin, _timerMax);
    }
}
