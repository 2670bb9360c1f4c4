/*
 * Pulses a material's alpha on white from 0 to 1 and back without end, swapping the delegate that
 * Update calls between a rising step and a falling step.
 */
using UnityEngine;

// 2d water fade
public class WaterFade : MonoBehaviour {
	
	[SerializeField] private Material _material;
	/// <summary>
	/// Update calls this every frame, so Start must set it through StartActionIncrease before the
	/// first Update.
	/// </summary>
	private System.Action _action;

	[SerializeField] private float _speed = 1f;

	//======================================
	//  MonoBehaviour
	//======================================

	private void Start () {
		StartActionIncrease();
	}
	
	private void Update () {
		_action();
	}

	//======================================
	//  Actions
	//======================================

	private void ActionIncrease() {
		// Each frame adds deltaTime × _speed, so at speed 1 a rise takes about one second; past 1
		// the alpha is reset to exactly 1 and the fall begins.
		_material.color = new Color(1f, 1f, 1f, _material.color.a + Time.deltaTime * _speed);
		if (_material.color.a > 1f) {
			StartActionDecrease();
		}
	}

	private void ActionDecrease() {
		_material.color = new Color(1f, 1f, 1f, _material.color.a - Time.deltaTime * _speed);
		if (_material.color.a < 0f) {
			StartActionIncrease();
		}
	}

	//======================================
	//  Start of Action
	//======================================

	private void StartActionIncrease() {
		// Resetting alpha to 0 when the direction turns keeps the value inside 0 to 1 even after a
		// long frame overshoots.
		_action = ActionIncrease;
		_material.color = new Color(1f, 1f, 1f, 0f);
	}

	private void StartActionDecrease() {
		_action = ActionDecrease;
		_material.color = new Color(1f, 1f, 1f, 1f);
	}

}
