/*
 * On Start, gives the mesh filter a random mesh from _meshes, which needs at least one entry.
 */
using UnityEngine;

public class SetRandomMesh : MonoBehaviour
{
    [SerializeField]
    private MeshFilter _meshFilter;

    [SerializeField]
    private Mesh[] _meshes;

	// Use this for initialization
	void Start () 
    {
        int index = Random.Range(0, _meshes.Length);
        _meshFilter.sharedMesh = _meshes[index];
	}

    // Update is called once per frame
    void Update () {
	
	}
}
