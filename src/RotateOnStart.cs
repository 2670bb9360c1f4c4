/*
 * Turns the object on Start to a random whole-degree heading about Y, from 0 to 359.
 */
using UnityEngine;

public class RotateOnStart : MonoBehaviour
{
    private void Start()
    {
        transform.Rotate(0, Random.Range(0, 360), 0);
    }

    private void Update()
    {

    }
}
