/*
 * Destroys overlapping objects tagged _tagName that lie ahead of this object on z, and can limit
 * this to nearby ones.
 */
using UnityEngine;

public class DestroyOverlappingForward : MonoBehaviour
{
    [SerializeField]
    private string _tagName = "RoadItem";
    [SerializeField]
    private float _minDistToDestroy = 1.0f;
    [SerializeField]
    private bool _useMinDist = true;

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
        if (other.gameObject.tag == _tagName)
        {
            // Only objects with a strictly greater world z count; an object at equal z is kept.
            if (other.transform.position.z > this.transform.position.z)
            {
                float distance = Vector3.Distance(this.transform.position, other. transform.position);
                // With _useMinDist off, distance is ignored. With a 1.0 limit, an item 0.8 away is
                // destroyed and one 1.2 away is kept; the distance is measured between the two
                // pivots in 3D.
                if (distance < _minDistToDestroy || !_useMinDist)
                {
                    Destroy(other.gameObject);
                }
            }
        }
    }
}
