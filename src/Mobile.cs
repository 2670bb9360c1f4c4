/*
 * The touch controls' state, on the object named "Mobile" when the scene has one: deploy mode,
 * whether the camera follows drags, and whether a tap in selection mode orders a move.
 */
using UnityEngine;

public class Mobile : MonoBehaviour
{
	public static bool deployMode;

	public static bool camEnabled;

	public static bool selectionModeMove;

	void Update()
	{
		selectionModeMove = CharacterManager.selectionMode && !deployMode;
	}

	public void toggleDeployMode()
	{
		deployMode = !deployMode;
	}
}
