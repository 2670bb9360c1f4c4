/*
 * Turns to face the main camera every frame, keeping world up as its up hint.
 */
using UnityEngine;

public class BillboardA : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
        transform.LookAt(Camera.main.transform.position, Vector3.up);
    }
}
