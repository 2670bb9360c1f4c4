/*
 * On start, places the camera according to the screen aspect ratio and publishes the chosen
 * position in the static CameraStartPos for other code to read.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour
{
    [SerializeField]
    private Camera _camera;
    private Vector3 _defaultPos;
    private Vector3 _farPos;
    public static Vector3 CameraStartPos;

    private void Start()
    {
        _defaultPos = new Vector3(-112.2f, -2.2f, -42.4f); //Old pos
        _farPos = new Vector3(-111.9f, 15f, -81f);

        // Overwriting _defaultPos with _farPos makes both branches of UpdateAspect choose the same
        // position, whatever the aspect ratio.
        _defaultPos = _farPos;

        UpdateAspect();
    }

    private void Update()
    {

    }

    private void UpdateAspect()
    {
        float aspect = ((float)Screen.width) / Screen.height;
        // Example: 1920x1080 gives 1.78 and takes the first branch; 1024x768 gives 1.33 and takes
        // the second.
        if (aspect > 1.5f)
        {
            transform.localPosition = _defaultPos;
            CameraStartPos = _defaultPos;
        }
        else
        {
            transform.localPosition = _farPos;
            CameraStartPos = _farPos;
        }
    }
}
