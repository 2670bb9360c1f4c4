/*
 * On Start, mirrors the object horizontally with even odds by negating its local X scale.
 */
using UnityEngine;

public class RandomFlipX : MonoBehaviour
{
    private void Start()
    {
        if (Random.value > 0.5f)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
    }

    private void Update()
    {

    }
}
