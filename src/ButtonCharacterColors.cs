/*
 * A component with an empty Start and Update, so it adds no behaviour of its own.
 */
using UnityEngine;

public class ButtonCharacterColors : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {

    }
}
