/*
 * Holds serialized materials, light saber sprites and button color arrays that other code reads
 * through the static instance.
 */
using UnityEngine;

public class MaterialsSettings : MonoBehaviour
{
   public static MaterialsSettings Instance;

    [SerializeField]
    public Material[] Materials;

    [SerializeField]
    public Sprite[] LightSaberSprites;

    [SerializeField]
    public Color[] ButtonCharacterMainColors;

    [SerializeField]
    public Color[] ButtonCharacterSwordColors;

    void Start()
    {
        // Instance stays unassigned until this Start runs, so earlier readers cannot rely on it.
        Instance = this;
    }

    void Update()
    {
    }
}
