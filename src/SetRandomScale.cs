/*
 * On Start, scales the object evenly on all three axes by one random factor between _minScale and
 * _maxScale.
 */
using UnityEngine;

public class SetRandomScale : MonoBehaviour
{
    [SerializeField]
    private float _minScale = 1.0f;

    [SerializeField]
    private float _maxScale = 1.0f;

	// Use this for initialization
	void Start () 
    {
        // With both defaults at 1, the result is always 1, so the range must be set in the editor
        // to get any variety.
        float scale = Random.Range(_minScale, _maxScale);
        transform.localScale = new Vector3(scale, scale, scale);
	}

	// Update is called once per frame
	void Update () 
    {
	}
}
