/*
 * On Start, moves the object up once in its local space by a random amount between _min and _max.
 */
using UnityEngine;

public class RandomTranslateY : MonoBehaviour
{
    [SerializeField]
    private float _min = 1.0f;

    [SerializeField]
    private float _max = 2.0f;

    private void Start()
    {
        transform.Translate(0, Random.Range(_min, _max), 0);
    }

    void Update()
    {

    }
}
