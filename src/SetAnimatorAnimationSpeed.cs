/*
 * At start, plays the named state on layer 0 from its beginning and sets the animator's playback
 * speed.
 */
using UnityEngine;

public class SetAnimatorAnimationSpeed : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private string _animationName;
    [SerializeField]
    private float _speed = 1;

    void Start ()
    {
        _animator.Play(_animationName, 0, 0);
        // This speed scales every layer: 0.5 plays at half rate.
        _animator.speed = _speed;
    }
}
