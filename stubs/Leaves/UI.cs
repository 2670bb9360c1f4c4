// Stand-in for Unity's UI: UnityEngine.Events (UnityEvent, UnityAction), UnityEngine.EventSystems
// (UIBehaviour, EventSystem), Canvas, CanvasGroup and UnityEngine.UI (Graphic, MaskableGraphic, Text,
// Image, Selectable, Button, Slider, Scrollbar, Shadow, Outline). Nothing is drawn or hit-tested: the host
// clicks a button with Button.Press() and drags a scrollbar by setting its value; the pointer is never
// over UI (IsPointerOverGameObject is false).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		// Set by the enabled EventSystem of the scene, as in Unity.
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
		public bool IsPointerOverGameObject() => false;

		void OnEnable() => current = this;
		void OnDisable() { if (current == this) current = null; }
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { public Camera worldCamera; }

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour { public Color color = Color.white; }
	public class MaskableGraphic : Graphic { }
	public class Image : MaskableGraphic { public Sprite sprite; }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Selectable : UIBehaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();

		// Host: a click, as Unity's pointer click: on an active, enabled, interactable button it becomes the
		// selected object and onClick runs. Returns whether it was clicked.
		public bool Press()
		{
			if (!interactable || !isActiveAndEnabled) return false;
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
			onClick.Invoke();
			return true;
		}
	}

	public class Slider : Selectable
	{
		float max = 1f, current;
		public RectTransform fillRect;
		public float maxValue { get => max; set { max = value; this.value = current; } }
		public float value { get => current; set => current = Mathf.Clamp(value, 0f, max); }
	}

	public class Scrollbar : Selectable
	{
		float current;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		// As in Unity, a new value calls onValueChanged with it.
		public float value
		{
			get => current;
			set
			{
				value = Mathf.Clamp01(value);
				if (value == current) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Shadow : UIBehaviour { public Color effectColor = new Color(0f, 0f, 0f, 0.5f); }
	public class Outline : Shadow { }
}
