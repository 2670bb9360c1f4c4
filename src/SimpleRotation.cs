/*
 * Spins the object about its local up axis, with speed negated.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour
{

    public float speed;
    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * speed * (-1f));
    }
}
