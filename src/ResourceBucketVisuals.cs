/*
 * Shows how full a bucket is by moving and scaling its fill transform between an empty pose and a
 * full pose, and it starts empty.
 */
using UnityEngine;

public class ResourceBucketVisuals : MonoBehaviour
{
    [SerializeField]
    private Transform _fill;

    [SerializeField]
    private Vector3 _scaleEmpty;

    [SerializeField]
    private Vector3 _scaleFull;

    [SerializeField]
    private Vector3 _posEmpty;

    [SerializeField]
    private Vector3 _posFull;

    private void Start()
    {
        SetFillPercent(0);
    }

    /// <summary>
    /// percent is a fraction from 0 to 1, and Lerp clamps it: 0.5 puts the fill midway between the
    /// two poses, and any value above 1 stays full.
    /// </summary>
    public void SetFillPercent(float percent)
    {
        _fill.transform.localPosition = Vector3.Lerp(_posEmpty, _posFull, percent);
        _fill.transform.localScale = Vector3.Lerp(_scaleEmpty, _scaleFull, percent);
    }
}
