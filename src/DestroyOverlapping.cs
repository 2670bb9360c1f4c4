/*
 * Uses the same tag and wall rules as DestroyOnCollision, but destroys the other object instead of
 * this one.
 */
using UnityEngine;

public class DestroyOverlapping : MonoBehaviour
{
    [SerializeField]
    private string _tagName = "RoadItem";

    [SerializeField]
    private bool _destroyForwardRoadItems = true;

    [SerializeField]
    private bool _destroysWalls = true;

    private void OnTriggerEnter(Collider other)
    {
        Process(other);
    }

    /// <summary>
    /// Process also runs on every stay tick; Destroy takes effect at the end of the frame, so the
    /// same collider can be processed more than once before it is gone.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        Process(other);
    }

    private void Process(Collider other)
    {
        if (other.gameObject.tag == _tagName)
        {
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "Wall")
        {
            // A wall is removed only when its x is greater than this object's x and both flags are
            // set.
            if (other.transform.position.x > this.transform.position.x && _destroyForwardRoadItems && _destroysWalls)
            {
                Destroy(other.gameObject);
            }
        }
    }
}
