/*
 * On start, removes this object together with every object in _additional with roughly even odds;
 * otherwise all of them stay.
 */
using UnityEngine;

public class DestroyRandom : MonoBehaviour
{
    [SerializeField] GameObject[] _additional;

    void Start()
    {
        if (UnityEngine.Random.value > 0.5f)
        {
            if (_additional != null && _additional.Length > 0)
            {
                for(int i = 0; i < _additional.Length; i++)
                {
                    // The extra objects are destroyed only in the same branch as this one, so they
                    // share its fate.
                    Destroy(_additional[i]);
                }
            }

            Destroy(this.gameObject);
        }
    }

    void Update()
    {
    }
}
