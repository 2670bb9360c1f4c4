/*
 * Turns to face the main camera every frame, using world down as its up hint.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
        transform.LookAt(Camera.main.transform.position, -Vector3.up);
    }
}
