/*
 * Binds a zone prefab's canvas to the map camera and hides the location buttons of a locked zone.
 */
using UnityEngine;

public class MapZoneUI : MonoBehaviour {

	[SerializeField] Canvas _canvas;
	[SerializeField] GameObject _buttons;

	public void Init(Camera camera, bool isLocked) {
		_canvas.worldCamera = camera;
		_buttons.SetActive(!isLocked);
	}
}
