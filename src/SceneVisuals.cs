/*
 * Shares this scene object through a static Instance once its Start has run.
 */
using UnityEngine;

public class SceneVisuals : MonoBehaviour 
{
    public static SceneVisuals Instance;

	// Use this for initialization
	void Start ()
    {
        Instance = this;
	}
}
