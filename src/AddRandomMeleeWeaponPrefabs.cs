/*
 * At start, spawns one randomly chosen prefab as a child at this object's position, with its scale
 * multiplied and its rotation matched to the parent.
 */
using System;
using UnityEngine;

public class AddRandomMeleeWeaponPrefabs : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _prefabs;
    [SerializeField]
    private float _scaleMultiplier = 1f;

    private void Start()
    {
        // The upper bound is exclusive, so indices run from 0 to Length-1; an empty array yields 0
        // and the lookup throws.
        int rnd = UnityEngine.Random.Range(0, _prefabs.Length);

        GameObject prefab = _prefabs[rnd];
        GameObject clone = Instantiate(prefab, transform.position, Quaternion.identity);

        clone.transform.parent = transform;
        // For example, a local scale of 2 with multiplier 0.5 becomes 1.
        clone.transform.localScale = new Vector3(clone.transform.localScale.x* _scaleMultiplier, clone.transform.localScale.y * _scaleMultiplier, clone.transform.localScale.z * _scaleMultiplier);
        // Zero local angles line the clone up with this parent.
        clone.transform.localEulerAngles = Vector3.zero;
    }

    private void Update()
    {

    }
}
