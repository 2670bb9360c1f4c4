/*
 * On scene start, copies the lighting, fog and background values set in the inspector into the
 * main camera, the global RenderSettings and a scene object named "Directional Light". All of this
 * happens once in Start, so changing the fields later has no effect until the component starts
 * again.
 */
using UnityEngine;

public class AmbientLightSettings : MonoBehaviour
{
    [SerializeField]
    private float ambientIntensity;
    [SerializeField]
    private Color backgroundColor;
    [SerializeField]
    private Color lightDirectionalColor;
    [SerializeField]
    private float lightDirectionalIntensity;
    [SerializeField]
    private Color ambientLight;
    [SerializeField]
    private bool useFog;
    /// <summary>
    /// fogStart and fogEnd only shape linear fog; Unity's exponential fog modes use _fogDensity
    /// instead.
    /// </summary>
    [SerializeField]
    private float fogStart = 100;
    [SerializeField]
    private float fogEnd = 300;
    [SerializeField]
    private Color fogColor;
    [SerializeField]
    private CameraClearFlags _backgroundType = CameraClearFlags.SolidColor;
    [SerializeField]
    private Material _skyboxMaterial;
    [SerializeField]
    private FogMode _fogMode = FogMode.Linear;
    [SerializeField]
    private float _fogDensity = 1;

    private void Start()
    {
        Camera.main.backgroundColor = backgroundColor;
        RenderSettings.ambientIntensity = ambientIntensity;
        // GameObject.Find matches the exact object name; if no object has that name, the
        // directional light keeps its scene values.
        GameObject directionalLightObject = GameObject.Find("Directional Light");
        if (directionalLightObject != null)
        {
            Light directionalLight = directionalLightObject.GetComponent<Light>();
            directionalLight.color = lightDirectionalColor;
            directionalLight.intensity = lightDirectionalIntensity;
        }
        RenderSettings.ambientLight = ambientLight;

        RenderSettings.fog = useFog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogMode = _fogMode;
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.fogEndDistance = fogEnd;
        RenderSettings.fogDensity = _fogDensity;
        Debug.Log("  RenderSettings.fogMode  = " + RenderSettings.fogMode);

        Camera.main.clearFlags = _backgroundType;
        // The skybox material is applied only when the camera clears to the skybox and a material
        // is set; otherwise RenderSettings.skybox keeps its current value.
        if(_backgroundType == CameraClearFlags.Skybox && _skyboxMaterial != null)
        {
            RenderSettings.skybox = _skyboxMaterial;
        }
    }
}
