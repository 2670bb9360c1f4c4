/*
 * Steps a SpriteRenderer through a sprite array every _timePerFrame seconds, either looping or
 * bouncing back and forth. Update calls whichever step method the delegate holds, and each step
 * method swaps the delegate when it runs past an end of the array.
 */
using System;
using UnityEngine;

public class AnimatedSprite : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _spriteRenderer;
    [SerializeField]
    private Sprite[] _sprites;
    [SerializeField]
    private bool _pingPong;
    [SerializeField]
    private float _timePerFrame = .1f;
    private int _index;
    private float _timer;
    /// <summary>
    /// Holds ActionIncrease or ActionDecrease; Start sets it before the first Update runs.
    /// </summary>
    private Action _action;

    private void Start()
    {
        _action = ActionIncrease;
    }

    private void Update()
    {
        _action();
    }

    private void ActionIncrease()
    {
        _timer += Time.deltaTime;
        if (_timer > _timePerFrame)
        {
            // The timer is reset to zero rather than reduced, so leftover time is dropped and each
            // frame lasts at least one full tick past _timePerFrame.
            _timer = 0;
            _index++;
            // Ping-pong trace with 3 sprites: the index reaches 3 and the delegate switches
            // without drawing, and the next tick draws sprite 2 again. Going down, the index
            // passes 1 and 0, then reaches -1, which switches back and sets it to 0. As a result,
            // each end frame is held for two intervals.
            if (_index > _sprites.Length - 1)
            {
                if (_pingPong)
                {
                    _action = ActionDecrease;
                }
                else
                {
                    _index = 0;
                    _spriteRenderer.sprite = _sprites[_index];
                }
            }
            else
            {
                _spriteRenderer.sprite = _sprites[_index];
            }
        }
    }

    private void ActionDecrease()
    {
        _timer += Time.deltaTime;
        if (_timer > _timePerFrame)
        {
            _timer = 0;
            _index--;
            if (_index < 0)
            {
                _action = ActionIncrease;
                _index = 0;
            }
            else
            {
                _spriteRenderer.sprite = _sprites[_index];
            }
        }
    }
}
