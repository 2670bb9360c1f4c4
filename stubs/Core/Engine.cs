// Part of the engine stand-in for Unity: the frame loop and host API (Engine), Instantiate's copy,
// SceneManager and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame moves time forward by this fixed length times Time.timeScale, and
		/// unscaledDeltaTime is this fixed length too, while Unity measures both from the real
		/// length of each frame.
		/// </summary>
		public static float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static int building, assetDepth;
		internal static string activeScene = "", pendingScene;

		internal class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public int frame; }

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }
		public static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out var p) && p != null) return p;
			if (!prefabBuilders.TryGetValue(path, out var build)) return null;
			assetDepth++;
			try { p = build(); } finally { assetDepth--; }
			return prefabs[path] = p;
		}
		public static void LoadScene(string name) { DoLoad(name); Step(1); }
		public static IEnumerable<GameObject> SceneObjects => objects.FindAll(g => !g.destroyed);

		public static void Send(GameObject go, string message, object arg = null)
		{
			if (Object.IsNull(go) || !go.activeInHierarchy) return;
			foreach (var c in go.comps.ToArray())
				if (c is MonoBehaviour m && m.on && !m.dying && go.activeInHierarchy) m.Call(message, arg);
		}

		internal static IEnumerable<T> Active<T>() where T : Component
		{
			var list = new List<T>();
			foreach (var g in objects)
				if (!g.destroyed && g.activeInHierarchy) foreach (var c in g.comps) if (c is T t) list.Add(t);
			return list;
		}

		public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-3));
		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }

		static void Frame()
		{
			float dt = FrameTime * Time.timeScale;
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = dt; Time.time += dt; Time.timeSinceLevelLoad += dt;

			while (starts.Count > 0)
			{
				var batch = starts.ToArray(); starts.Clear();
				foreach (var m in batch)
				{
					m.queued = false;
					if (m.started || !m.enableSent || m.dying || m.destroyed) continue;
					m.started = true; m.Call("Start");
				}
			}
			foreach (var m in Running()) if (m.enableSent && !m.dying) m.Call("Update");
			foreach (var m in Running()) if (m.enableSent && !m.dying) m.Call("LateUpdate");
			// Physics steps once per frame here, by the frame's deltaTime and after LateUpdate,
			// while Unity steps it on a fixed timestep, zero or more times per frame, before
			// Update.
			Physics.EngineStep(dt);
			foreach (var c in Active<Component>())
				if (!(c is MonoBehaviour) && !(c is Behaviour b && !b.enabled) && !c.destroyed) c.EngineTick(dt);

			foreach (var inv in invokes.ToArray())
			{
				if (inv.target.destroyed || inv.target.dying) { invokes.Remove(inv); continue; }
				if (inv.at > Time.time) continue;
				if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
				inv.target.Call(inv.method);
			}
			// Coroutines resume here after LateUpdate and the physics step, while Unity resumes
			// those waiting on null or WaitForSeconds after Update and before LateUpdate.
			foreach (var co in routines.ToArray())
			{
				var o = co.owner;
				if (o.destroyed || o.dying || !o.go.activeInHierarchy) { routines.Remove(co); continue; }
				if (co.frame == Time.frameCount || co.wake > Time.time) continue;
				if (!Advance(co)) routines.Remove(co);
			}

			for (int round = 0; round < 10; round++)
			{
				var due = new List<Object>();
				destroys.RemoveAll(d => { if (d.at <= Time.time) { due.Add(d.obj); return true; } return false; });
				if (due.Count == 0) break;
				foreach (var o in due) Kill(o);
			}
			objects.RemoveAll(g => g.destroyed);
			if (pendingScene != null) { var n = pendingScene; pendingScene = null; DoLoad(n); }
			Input.EngineEndFrame();
		}

		static List<MonoBehaviour> Running()
		{
			var list = new List<MonoBehaviour>();
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (var c in g.comps) if (c is MonoBehaviour m && m.enableSent && m.started) list.Add(m);
			return list;
		}

		// Runs a coroutine to its next yield; false when it has finished.
		internal static bool Advance(Routine co)
		{
			co.frame = Time.frameCount;
			try
			{
				if (!co.body.MoveNext()) return false;
				co.wake = co.body.Current is WaitForSeconds w ? Time.time + w.seconds : float.MinValue;
				return true;
			}
			catch (Exception e) { Debug.LogException(e); return false; }
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
			return methods[(type, name)] = found;
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) (c as Behaviour)?.Sync();
			foreach (var k in g.tr.kids.ToArray()) SyncTree(k.go);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g) { Shut(g); g.tr.parentT?.kids.Remove(g.tr); g.tr.parentT = null; }
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				c.dying = true;
				if (c is MonoBehaviour m) Shut(m);
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Shut(MonoBehaviour m)
		{
			if (m.enableSent) { m.enableSent = false; m.Call("OnDisable"); }
			if (m.awoken) m.Call("OnDestroy");
		}
		static void Shut(GameObject g)
		{
			if (g.dying) return;
			g.dying = true;
			foreach (var c in g.comps.ToArray()) { c.dying = true; if (c is MonoBehaviour m) Shut(m); }
			foreach (var k in g.tr.kids.ToArray()) Shut(k.go);
			foreach (var c in g.comps) c.destroyed = true;
			g.destroyed = true;
		}

		static void DoLoad(string name)
		{
			if (!scenes.TryGetValue(name, out var build))
			{
				Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.tr.parentT == null && !g.keep) Kill(g);
			objects.RemoveAll(g => g.destroyed);
			activeScene = name;
			Time.timeSinceLevelLoad = 0;
			building++;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { building--; }
			foreach (var g in objects.ToArray())
				foreach (var c in g.comps.ToArray()) (c as Behaviour)?.Sync();
		}

		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.tr.parentT == null) Kill(g);
			objects.Clear(); starts.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear(); prefabs.Clear();
			pendingScene = null; activeScene = "";
			Time.timeScale = 1f; Time.time = Time.timeSinceLevelLoad = Time.deltaTime = Time.unscaledDeltaTime = 0; Time.frameCount = 0;
		}

		// Instantiate: copies the hierarchy, then every component's fields with references into it remapped.
		internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneShallow();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(src, map);
			foreach (var kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			copy.name = src.name + "(Clone)";
			if (parent != null) copy.tr.SetParent(parent, false);
			if (place) { copy.tr.position = pos; copy.tr.rotation = rot; }
			SyncTree(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name) { active = src.active, tag = src.tag, layer = src.layer };
			map[src] = g;
			foreach (var c in src.comps)
			{
				Component n;
				if (c is Transform t)
				{
					n = g.AddComponent(t.GetType());
					((Transform)n).CopyLocal(t);
					foreach (var f in Fields(t.GetType())) f.SetValue(n, Copy(f.GetValue(t), map));
				}
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.go = g;
					g.comps.Add(n);
					if (c is Behaviour b) ((Behaviour)n).on = b.on;
				}
				map[c] = n;
			}
			foreach (var k in src.tr.kids)
			{
				var kg = CopyTree(k.go, map);
				kg.tr.parentT = g.tr;
				g.tr.kids.Add(kg.tr);
			}
			return g;
		}

		static readonly HashSet<Type> core = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && !core.Contains(t); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static readonly Dictionary<Type, bool> plainCache = new Dictionary<Type, bool>();
		static bool Plain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (!t.IsValueType) return false;
			if (plainCache.TryGetValue(t, out var p)) return p;
			p = true;
			foreach (var f in Fields(t)) p &= Plain(f.FieldType);
			return plainCache[t] = p;
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			var t = v.GetType();
			if (Plain(t) || v is Type) return v;
			if (v is Delegate d)
				return d.GetInvocationList().Length == 1 && d.Target is Object target && map.TryGetValue(target, out var nt)
					? Delegate.CreateDelegate(t, nt, d.Method, false) ?? d : d;
			if (!t.IsValueType && map.TryGetValue(v, out var done)) return done;
			if (v is Array a)
			{
				var b = (Array)a.Clone(); map[v] = b;
				if (a.Rank == 1 && !Plain(t.GetElementType())) for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			{
				var c = Activator.CreateInstance(t); map[v] = c;
				if (v is IDictionary dv) foreach (DictionaryEntry e in dv) ((IDictionary)c)[Copy(e.Key, map)] = Copy(e.Value, map);
				else foreach (var x in (IList)v) ((IList)c).Add(Copy(x, map));
				return c;
			}
			if (t.IsValueType || t.Assembly == typeof(Object).Assembly || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
			{
				if (v is ISerializationCallbackReceiver r) try { r.OnBeforeSerialize(); } catch { }
				var n2 = RuntimeHelpers.GetUninitializedObject(t);
				if (!t.IsValueType) map[v] = n2;
				CopyFields(v, n2, map);
				if (n2 is ISerializationCallbackReceiver r2) try { r2.OnAfterDeserialize(); } catch { }
				return n2;
			}
			return v;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.Prefab(path);
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// This Scene carries only its name, while Unity's Scene also reports such things as its build
	/// index, path and whether it is loaded.
	/// </summary>
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
	}
}
