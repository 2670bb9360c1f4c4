// Part of the engine stand-in for Unity: Object (Unity's null), Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		internal static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";
		internal Object CloneShallow() { var o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.destroys.Add((obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		/// <summary>
		/// Only these overloads exist here, while Unity also has ones that take a parent together
		/// with a position and rotation, and a parent with a flag for keeping world position.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, default, default);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, default, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, true, position, rotation);
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool dying;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }
		public bool CompareTag(string tag) => go.CompareTag(tag);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		// Called each frame by the engine on built-in components of active objects (Behaviours only when enabled).
		protected internal virtual void EngineTick(float dt) { }
	}

	public class Behaviour : Component
	{
		internal bool on = true, enableSent;
		public bool enabled
		{
			get => on;
			set { if (on == value) return; on = value; Sync(); }
		}
		public bool isActiveAndEnabled => on && go.activeInHierarchy;

		// Brings the component in line with its object's state (enableSent: it was enabled on an active
		// object when last brought in line), while it is alive on a scene object and no scene is being built.
		internal virtual void Sync() { }
		internal bool CanSync => !(dying || destroyed || go.dying || go.isAsset || Engine.building > 0);
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, queued;

		// Brings the messages in line with the object's state: Awake once, OnEnable/OnDisable on change.
		internal override void Sync()
		{
			if (!CanSync) return;
			bool act = go.activeInHierarchy;
			if (act && !awoken) { awoken = true; Call("Awake"); if (dying || go.dying) return; act = go.activeInHierarchy; }
			bool want = act && on;
			if (want && !enableSent)
			{
				enableSent = true;
				if (!started && !queued) { queued = true; Engine.starts.Add(this); }
				Call("OnEnable");
			}
			else if (!want && enableSent) { enableSent = false; Call("OnDisable"); }
		}

		// Calls a message method (any access level, declared here or in a base); exceptions are printed.
		internal bool Call(string message, object arg = null)
		{
			var m = Engine.Method(GetType(), message);
			if (m == null) return false;
			try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			var m = Engine.Method(GetType(), methodName);
			if (m == null || m.GetParameters().Length > 0) { Debug.LogError($"Trying to Invoke method: {GetType().Name}.{methodName} couldn't be called."); return; }
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy) { Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!"); return null; }
			var co = new Engine.Routine { owner = this, body = routine };
			if (Engine.Advance(co)) Engine.routines.Add(co);
			return new Coroutine();
		}
	}
}
