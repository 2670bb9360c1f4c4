/*
 * Destroys any object tagged "Fence" that enters or stays inside this object's trigger.
 */
using UnityEngine;

public class DestroyOverlappingFence : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        Process(other);
    }

    private void OnTriggerStay(Collider other)
    {
        Process(other);
    }

    private void Process(Collider other)
    {
        if (other.gameObject.tag == "Fence")
        {
            Destroy(other.gameObject);
        }
    }
}
