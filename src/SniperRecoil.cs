/*
 * Plays one short recoil by driving the shared static AddedHeight, first a quick rise for 0.1
 * seconds and then a slow fall for 0.6 seconds. After that it clears the value and removes itself.
 * Each frame's work is done by whichever step method _action currently points to.
 */
using UnityEngine;
using System;

public class SniperRecoil : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance writes the same value, and other scripts can read the current
    /// recoil offset from it.
    /// </summary>
    public static float AddedHeight = 0;

    private Action _action;

    private float _timer = 0;
    private float _maxTimerUp = 0.1f;
    private float _maxTimerDown = 0.6f;
    private float _speedMultiplier = 1.0f;

    // Use this for initialization
    void Start()
    {
        // Stores when this recoil started in GameModel.
        GameModel.LastFPSRecoilTime= Time.timeSinceLevelLoad;

        StartActionGoUp();
    }

    // Update is called once per frame
    void Update()
    {
        _action();
    }

    void StartActionGoUp()
    {
        _action = ActionGoUp;

        AddedHeight = 0;

        _timer = 0;
        _speedMultiplier = 2.0f;
    }

    void StartActionGoDown()
    {
        _action = ActionGoDown;

        AddedHeight = 0;

        _timer = 0;
        _speedMultiplier = 1.5f;
    }

    void ActionGoUp()
    {
        _timer += Time.deltaTime;

        // Rise speed drops as the multiplier falls from 2: at 60 fps the first frame adds about
        // 0.0167 × 3 × 2 ≈ 0.1, and about seven frames pass before the 0.1 second limit.
        AddedHeight += Time.deltaTime * 3.0f * _speedMultiplier;

        _speedMultiplier -= Time.deltaTime;

        if (_timer > _maxTimerUp)
        {
            StartActionGoDown();
        }
    }

    void ActionGoDown()
    {
        _timer += Time.deltaTime;

        // The fall starts from zero after StartActionGoDown; at multiplier 1.5 it lowers the value
        // by about 0.075 per second.
        AddedHeight -= Time.deltaTime * 0.05f * _speedMultiplier;

        if (_timer > _maxTimerDown)
        {
            StartActionNoAction();
            // The recoil state is cleared before the component removes itself, so AddedHeight goes
            // back to 0 once the recoil is over.
            Destroy(this);
        }
    }

    void StartActionNoAction()
    {
        _action = ActionNoAction;

        _timer = 0f;
        AddedHeight = 0f;
        _speedMultiplier = 1.0f;
    }

    void ActionNoAction()
    {
    }
}
