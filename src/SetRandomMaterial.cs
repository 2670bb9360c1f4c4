/*
 * Applies one material from a list to every listed renderer, either a random one on Start or a
 * chosen one through SetMaterial, and remembers the choice in Index.
 */
using UnityEngine;

public class SetRandomMaterial : MonoBehaviour 
{
    [SerializeField]
    private Renderer[] _meshRenderers;

    [SerializeField]
    private Material[] _materialsToSet;

    [SerializeField]
    private bool _setRandomOnStart = true;

    /// <summary>
    /// Position in _materialsToSet of the material now shown; SetMaterial expects a value inside
    /// that array.
    /// </summary>
    public int Index;

	// Use this for initialization
	void Start () 
    {
        if (_setRandomOnStart)
        {
            Index = Random.Range(0, _materialsToSet.Length);

            UpdateVisuals();
        }
	}

    public void SetMaterial(int index)
    {
        Index = index;

        UpdateVisuals();
    }

    private void UpdateVisuals()
    {
        for (int i = 0; i < _meshRenderers.Length; i++)
        {
            // Renderer slots and material entries that are null are skipped instead of being
            // assigned.
            if (_meshRenderers[i] != null && _materialsToSet[Index] != null)
            {
                // sharedMaterial swaps the renderer's material asset itself, so no per-renderer
                // copy is made.
                _meshRenderers[i].sharedMaterial = _materialsToSet[Index];
            }
        }
    }
}
