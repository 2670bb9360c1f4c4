/*
 * Keeps a serialized direction vector that SetSpeed can replace at runtime.
 */
using UnityEngine;

public class MoveTransformForward : MonoBehaviour
{
    [SerializeField]
    private Vector3 _direction;

    void Start()
    {
    }

    void Update()
    {
       
    }

    public void SetSpeed(Vector3 newDirection)
    {
        _direction = newDirection;
    }
}
