/*
 * Copies one enemy flag onto every grenade in the serialized array, so the whole group shares a
 * side.
 */
using UnityEngine;

public class GrenadeGroup : MonoBehaviour
{
    [SerializeField]
    private Grenade[] _grenades;
    public void SetisEnemy(bool isEnemy)
    {
        for (int i = 0; i < _grenades.Length; i++)
        {
            _grenades[i].IsEnemy = isEnemy;
        }
    }
}
