/*
 * Counts the seconds since LastTailTime was last reset; EnemyTail reads it and sets it back to
 * zero after each snap.
 */
using UnityEngine;

public class EnemyTailMain : MonoBehaviour
{
    public float LastTailTime;

    private void Update()
    {
        LastTailTime += Time.deltaTime;
    }
}
