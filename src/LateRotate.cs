/*
 * Rotates this object by a fixed Euler step every frame in LateUpdate, unscaled by frame time.
 */
using UnityEngine;

public class LateRotate : MonoBehaviour
{
    [SerializeField]
    private Vector3 _rotation;

    void Start()
    {
    }

    void LateUpdate()
    {
        transform.Rotate(_rotation);
    }
}
