/*
 * On a left click whose mouse ray hits any collider, this makes the main camera a child of _root
 * and sets the inertia's reference object to _root.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    Ray ray;

    RaycastHit hit;

    [SerializeField] Transform _root;

    public Inertia inertia;

    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
        {
            inertia.refObject = _root;
             
            Camera.main.transform.SetParent(_root);
        }
    }
}
