/*
 * Publishes itself as the static Instance in Start, exposing the enemy castle's defense, gate and
 * camera-limit transforms; the last instance to start wins.
 */
using UnityEngine;

public class EnemyCastleVisuals : MonoBehaviour
{
    public static EnemyCastleVisuals Instance;
    public Transform DefensePosOpponent;
    public Transform GatePosEnemy;
    public Transform CameraMaxX;

    private void Start()
    {
        Instance = this;
    }
}
