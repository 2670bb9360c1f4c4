/*
 * Plays this weapon's firing sound each time the object is enabled, at most once per 0.3 seconds
 * of level time for each instance.
 */
using UnityEngine;

public class PlayRifleSound : MonoBehaviour
{
    private float lastTime = 0;

    [SerializeField]
    private WeaponTypes _weaponType;

    private void OnEnable()
    {
        if (Time.timeSinceLevelLoad > lastTime + 0.3f)
        {
            GameSounds.Instance.PlayRifleSound(_weaponType);
            lastTime = Time.timeSinceLevelLoad;
        }
    }
}
