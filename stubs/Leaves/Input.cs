// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode. The host sets the state (mouse position and
// buttons, touches, keys); a button or key pressed or released since the last frame reads as Down/Up
// for one frame (cleared at the frame's end). Touches hold until the host changes them; no axis is set.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape = 27, V = 118 }

	public static class Input
	{
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => current.Length;
		public static Touch[] touches => (Touch[])current.Clone();
		public static Touch GetTouch(int index) => current[index];
		public static float GetAxis(string axisName) => 0f;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetMouseButton(int button) => held[button];
		public static bool GetMouseButtonDown(int button) => down[button];
		public static bool GetMouseButtonUp(int button) => up[button];

		// Host setters.
		public static void SetMousePosition(Vector3 screenPoint) => mousePosition = screenPoint;

		public static void SetMouseButton(int button, bool isHeld)
		{
			if (isHeld && !held[button]) down[button] = true;
			if (!isHeld && held[button]) up[button] = true;
			held[button] = isHeld;
		}

		public static void SetTouches(params Touch[] touches) => current = touches ?? new Touch[0];

		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (isHeld && keys.Add(key)) keysDown.Add(key);
			if (!isHeld) keys.Remove(key);
		}

		internal static void EngineEndFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keysDown.Clear();
		}
	}
}
