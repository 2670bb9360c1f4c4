/*
 * Each frame, moves this object by the direction vector times frame time, in the chosen space;
 * SetSpeed swaps the vector at runtime.
 */
using UnityEngine;

public class MoveTransform : MonoBehaviour
{
    [SerializeField]
    private Vector3 _direction;

    [SerializeField]
    private Space _space;

    void Start()
    {
    }

    void Update()
    {
        transform.Translate(_direction * Time.deltaTime, _space);
    }

    public void SetSpeed(Vector3 newDirection)
    {
        _direction = newDirection;
    }
}
