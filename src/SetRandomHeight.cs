/*
 * Gives the object a random y scale between 1 and 4 shortly after it starts, keeping x and z.
 */
using UnityEngine;

public class SetRandomHeight : MonoBehaviour 
{
    private void Start()
    {
        Invoke("SetHeight", 0.01f);
    }

    private void Update()
    {
        
    }

    private void SetHeight()
    {
        float height = Random.Range(1f, 4f);
        transform.localScale = new Vector3(transform.localScale.x, height, transform.localScale.z);
    }
}
