/*
 * Holds the player castle's defense, gate and camera minimum X transforms and shares them through
 * a static Instance, which stays unset until this Start runs.
 */
using UnityEngine;

public class PlayerCastleVisuals : MonoBehaviour
{
    public static PlayerCastleVisuals Instance;

    public Transform DefensePosPlayer;

    public Transform GatePosPlayer;

    public Transform CameraMinX;

    private void Start()
    {
        Instance = this;
    }

    void Update()
    {

    }
}
