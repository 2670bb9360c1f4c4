/*
 * Works like DestroyOverlappingForward with a fixed 1.0 distance limit, but never removes objects
 * listed in _exclusions.
 */
using UnityEngine;

public class DestroyOverlappingForwardWExclusion : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _exclusions;
    [SerializeField]
    private string _tagName = "RoadItem";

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
        // The exclusion check runs first and compares GameObject identity, so a listed object
        // survives even when its tag matches.
        if (IsObjectInExclusionList(other.gameObject))
        {
            return;
        }

        if (other.gameObject.tag == _tagName)
        {
            if (other.transform.position.z > this.transform.position.z)
            {
                float distance = Vector3.Distance(this.transform.position, other.transform.position);
                // Only items less than 1.0 units away, pivot to pivot, and strictly ahead on z are
                // removed.
                if (distance < 1.0f)
                {
                    Destroy(other.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// A linear scan over the list; an empty list returns false.
    /// </summary>
    private bool IsObjectInExclusionList(GameObject gameObjectToTest)
    {
        for(int i = 0; i < _exclusions.Length; i++)
        {
            if(_exclusions[i] == gameObjectToTest)
            {
                return true;
            }
        }

        return false;
    }
}
