/*
 * Spins a UI weapon model about its local Y axis at 30 degrees per second while rotating. Setting
 * it still snaps it back to the rotation captured in Start.
 */
using System;
using UnityEngine;

public class WeaponContainerUI : MonoBehaviour
{
	private Action _action;

	private Vector3 _startRotation;

	private void Start()
	{
		_startRotation = transform.localEulerAngles;
	}

	private void Update()
	{
		if (_action != null)
		{
			_action();
		}
	}

	public void StartActionRotate()
	{
		_action = ActionRotate;
		// This gives an immediate 10-degree turn on top of the continuous per-frame spin.
		transform.Rotate(0f, 10f, 0f);
	}

	public void StartActionStill()
	{
		_action = ActionStill;
		transform.localEulerAngles = _startRotation;
	}

	private void ActionRotate()
	{
		// Scaling by deltaTime keeps the speed at 30 degrees per second regardless of frame rate.
		transform.Rotate(0f, 30f * Time.deltaTime, 0f);
	}

	private void ActionStill()
	{
	}
}
