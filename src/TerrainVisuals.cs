/*
 * On Start, gives every terrain renderer one random ground material, spins the terrain to a random
 * angle about Z, and picks a random background type into GameModel. It then makes sure the scene
 * holds an obstacle generator object named ObstaclesGenerator that matches that type: it keeps a
 * matching one, or destroys a mismatched one and creates a fresh one from the prefab for that
 * type. The generator is initialized in both cases.
 */
using UnityEngine;

public class TerrainVisuals : MonoBehaviour
{
    [SerializeField]
    private Material _material;

    [SerializeField]
    private Material[] _groundMaterials;

    private static float _rotation = 0;

    private static Color _color;

    private static bool _initialSet = false;

    [SerializeField]
    private Color[] _colors;

    [SerializeField]
    private Transform[] _additionalTerrains;

    [SerializeField]
    private Renderer[] _terrainRenderers;

    private static int _lastLevel = 0;
    private static int _lastBackground = 0;

    [SerializeField]
    public GameObject[] _levelLights;

    // Use this for initialization
    void Start()
    {
        int index = Random.Range(0, _groundMaterials.Length);
        SetTerrainRendererMaterials(index);

        // Random.Range with integers leaves out the upper bound, so the angle is a whole degree
        // from 0 to 359.
        transform.Rotate(0, 0, Random.Range(0, 360));

        // The nested coin flips below give these odds: Buildings 1/4, GreyRocksBuildings 1/4,
        // GreyRocks 1/8, Hills 1/8, and the HillsBuildings default the remaining 1/4.
        GameModel.BackgroundType = BackgroundTypes.HillsBuildings;

        if (Random.value > 0.5f)
        {
            if (Random.value > 0.5f)
            {
                GameModel.BackgroundType = BackgroundTypes.Buildings;
            }
            else
            {
                if (Random.value > 0.5f)
                {
                    GameModel.BackgroundType = BackgroundTypes.GreyRocks;
                }
            }
        }
        else
        {
            if (Random.value > 0.5f)
            {
                GameModel.BackgroundType = BackgroundTypes.GreyRocksBuildings;
            }
            else
            {
                if (Random.value > 0.5f)
                {
                    GameModel.BackgroundType = BackgroundTypes.Hills;
                }
            }
        }

        // Looked up by name, so the generator has to keep the exact name set below.
        var obstacleGenerator = GameObject.Find("ObstaclesGenerator");

        // An existing generator is reused only when its BackgroundType already matches the one
        // just picked.
        if (obstacleGenerator == null || obstacleGenerator.GetComponent<ObstacleGeneratorRoot>().BackgroundType != GameModel.BackgroundType)
        {
            if (obstacleGenerator != null)
            {
                Destroy(obstacleGenerator);
            }

            // The prefab path is built from the enum's name, so each BackgroundTypes value needs a
            // prefab named Game/ObstaclesGenerator followed by that name.
            obstacleGenerator = GameFactory.CreateGameObject("Game/ObstaclesGenerator" + GameModel.BackgroundType, Vector3.zero, Quaternion.identity);
            // Renamed so that the Find call above can locate it by name next time.
            obstacleGenerator.name = "ObstaclesGenerator";

            obstacleGenerator.GetComponent<ObstacleGeneratorRoot>().BackgroundType = GameModel.BackgroundType;
            obstacleGenerator.GetComponent<ObstacleGeneratorRoot>().Init();
        }

        if (obstacleGenerator != null)
        {
            obstacleGenerator.GetComponent<ObstacleGeneratorRoot>().Init();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void NewValues()
    {
        _rotation = Random.Range(0, 360);
    }

    /// <summary>
    /// Every renderer gets the same shared ground material, so index must be inside
    /// _groundMaterials.
    /// </summary>
    private void SetTerrainRendererMaterials(int index)
    {
        for (int i = 0; i < _terrainRenderers.Length; i++)
        {
            _terrainRenderers[i].sharedMaterial = _groundMaterials[index];
        }
    }
}
