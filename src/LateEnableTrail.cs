/*
 * Enables the assigned renderer and trail renderer once, _delay seconds after Start; an unassigned
 * one is skipped.
 */
using UnityEngine;

public class LateEnableTrail : MonoBehaviour {

	[SerializeField]
	private TrailRenderer _trailRenderer;
	[SerializeField]
	private Renderer _renderer;
	[SerializeField]
	private float _delay = 0.15f;

	private void Start () {

		// Called by name, so renaming LateEnable breaks it.
		Invoke("LateEnable", _delay);
	}

	private void Update () {
	
	}

	private void LateEnable() {
		if (_renderer != null) {
			_renderer.enabled = true;
		}
		if (_trailRenderer != null) {
			_trailRenderer.enabled = true;
		}
	}
}
