/*
 * Puts one mesh from a list on a skinned mesh renderer, either a random one on Start or a chosen
 * one through SetSkinnedMesh, and remembers the choice in Index.
 */
using UnityEngine;

public class SetRandomSkinnedMesh : MonoBehaviour
{
    [SerializeField]
    private SkinnedMeshRenderer _meshFilter;

    [SerializeField]
    private Mesh[] _meshes;

    [SerializeField]
    private bool _setRandomOnStart = true;

    /// <summary>
    /// Position in _meshes of the mesh now shown; it must stay inside that array.
    /// </summary>
    public int Index;

	// Use this for initialization
	void Start () 
    {
        if (_setRandomOnStart)
        {
            Index = Random.Range(0, _meshes.Length);

            UpdateVisuals();
        }
	}

    public void SetSkinnedMesh(int index)
    {
        Index = index;

        UpdateVisuals();
    }

    private void UpdateVisuals()
    {
        // If no renderer is assigned, the mesh is not changed, but Index still holds the new
        // value.
        if (_meshFilter != null)
        {
            _meshFilter.sharedMesh = _meshes[Index];
        }
    }
}
