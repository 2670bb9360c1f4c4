/*
 * Shows the normal mesh from Start and switches the shared mesh to the bloody one when SetBloody
 * is called. Nothing here switches it back.
 */
using UnityEngine;

public class BloodyMesh : MonoBehaviour
{
    [SerializeField]
    private MeshFilter _meshFilter;
    [SerializeField]
    private Mesh _mesh;
    [SerializeField]
    private Mesh _meshBloody;
    private int _index;

    private void Start()
    {
        _meshFilter.sharedMesh = _mesh;
    }

    public void SetBloody()
    {
        _meshFilter.sharedMesh = _meshBloody;
    }
}
