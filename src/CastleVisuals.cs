/*
 * Exposes an inspector-set Castle array for other components to read.
 */
using UnityEngine;

public class CastleVisuals : MonoBehaviour
{
    public Castle[] CastleDestructionOrder;
}
