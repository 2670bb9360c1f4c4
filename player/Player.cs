// The host's part (what a Unity player does with the screen and the input): sets the game up and runs
// typed commands: load SCENE, press NAME, slide NAME VALUE, tap X Z, drag DX DY, pinch D, key NAME, wait SECONDS,
// screen, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public static class Player
{
	const int DragFrames = 5;
	static bool _registered;
	public static bool Quit;

	public static void Setup(string prefsFile, int? seed = null)
	{
		PlayerPrefs.FilePath = prefsFile;
		if (seed != null) UnityEngine.Random.InitState(seed.Value);
		if (_registered) return;
		_registered = true;
		MapScenes.Register();
		GameScene.Register();
		Prefabs.Register();
	}

	public static void Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line[0] == '#') return;
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(a[0].Length).Trim();
		switch (a[0])
		{
			case "load": Engine.LoadScene(rest); break;
			case "press": Press(rest); break;
			case "slide": Slide(a[1], F(a[2])); break;
			case "tap": Tap(F(a[1]), F(a[2])); break;
			case "drag": Drag(new Vector2(F(a[1]), F(a[2]))); break;
			case "pinch": Pinch(F(a[1])); break;
			case "key":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
				Input.SetKey(key, true);
				Engine.Step();
				Input.SetKey(key, false);
				break;
			case "wait": Engine.Run(F(a[1])); break;
			case "screen": Console.Write(Screen()); break;
			case "quit": Quit = true; break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
		// A scene loaded at the end of the last frame shows once its first frame (Start) has run.
		if (Time.timeSinceLevelLoad == 0f) Engine.Step();
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// Clicks the Button on the active object of that name, as a touch on it would, then runs a frame.
	static void Press(string name)
	{
		var button = Engine.SceneObjects.Where(go => go.activeInHierarchy && go.name == name).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
		if (button == null) { Console.WriteLine("no active button " + name); return; }
		if (!button.Press()) Console.WriteLine(name + " is not interactable");
		Engine.Step();
	}

	// Drags the scrollbar or slider on the active object of that name to VALUE, then runs a frame.
	static void Slide(string name, float value)
	{
		var go = Engine.SceneObjects.FirstOrDefault(o => o.activeInHierarchy && o.name == name && (o.GetComponent<Scrollbar>() != null || o.GetComponent<Slider>() != null));
		if (go == null) { Console.WriteLine("no active scrollbar or slider " + name); return; }
		if (go.GetComponent<Scrollbar>() is Scrollbar bar) bar.value = value;
		else go.GetComponent<Slider>().value = value;
		Engine.Step();
	}

	// A tap on the ground point (X, Z): the mouse goes down there for a frame, and the collider that the
	// camera's ray through it hits gets OnMouseDown.
	static void Tap(float x, float z)
	{
		var point = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
		Input.SetMousePosition(point);
		Input.SetMouseButton(0, true);
		if (Physics.Raycast(Camera.main.ScreenPointToRay(point), out RaycastHit hit))
			Engine.Send(hit.collider.gameObject, "OnMouseDown");
		else
			Console.WriteLine("nothing to tap at " + x + " " + z);
		Engine.Step();
		Input.SetMouseButton(0, false);
	}

	static Touch Finger(int id, Vector2 position, Vector2 delta, TouchPhase phase) =>
		new Touch { fingerId = id, position = position, deltaPosition = delta, phase = phase };

	// One finger (and the mouse) from the middle of the screen, moved by (DX, DY) pixels over a few frames.
	static void Drag(Vector2 move)
	{
		var p = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		var step = move / DragFrames;
		Input.SetMousePosition(p);
		Input.SetMouseButton(0, true);
		Input.SetTouches(Finger(0, p, Vector2.zero, TouchPhase.Began));
		Engine.Step();
		for (int i = 0; i < DragFrames; i++)
		{
			p += step;
			Input.SetMousePosition(p);
			Input.SetTouches(Finger(0, p, step, TouchPhase.Moved));
			Engine.Step();
		}
		Input.SetTouches(Finger(0, p, Vector2.zero, TouchPhase.Ended));
		Input.SetMouseButton(0, false);
		Engine.Step();
		Input.SetTouches();
	}

	// Two fingers moving apart (D > 0) or together (D < 0) by D pixels over a few frames.
	static void Pinch(float distance)
	{
		var c = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		var half = new Vector2(100 + Math.Max(0, -distance / 2), 0);
		var step = new Vector2(distance / 2 / DragFrames, 0);
		Input.SetTouches(Finger(0, c - half, Vector2.zero, TouchPhase.Began), Finger(1, c + half, Vector2.zero, TouchPhase.Began));
		Engine.Step();
		for (int i = 0; i < DragFrames; i++)
		{
			half += step;
			Input.SetTouches(Finger(0, c - half, -step, TouchPhase.Moved), Finger(1, c + half, step, TouchPhase.Moved));
			Engine.Step();
		}
		Input.SetTouches();
		Engine.Step();
	}

	// What the screen shows: the active UI objects (path, texts, buttons, sliders, named sprites) and
	// the units and castles on the field by side.
	public static string Screen()
	{
		var s = new StringBuilder($"== {SceneManager.GetActiveScene().name}, {Time.time:0.0}s");
		if (Camera.main != null) s.Append($", camera at {At(Camera.main.transform)}");
		s.Append('\n');
		var units = new List<string>();
		foreach (var go in Engine.SceneObjects.Where(go => go.transform.parent == null).ToList())
			Walk(go.transform, "", s, units);
		s.Append(units.Count == 0 ? "units: none\n" : string.Concat(units.OrderBy(u => u)));
		return s.ToString();
	}

	static void Walk(Transform t, string path, StringBuilder s, List<string> units)
	{
		var go = t.gameObject;
		if (!go.activeInHierarchy) return;
		path += go.name;
		var ui = Describe(go);
		if (ui != null) s.Append("  ").Append(path).Append(ui).Append('\n');
		var unit = go.GetComponent<BaseCharacter>();
		if (unit != null)
			units.Add($"{(unit.IsEnemy() || go.tag == "Enemy" ? "enemy" : "player")} unit {go.name} lives {unit.lives:0} at {At(t)} wears {go.GetComponentInChildren<Renderer>()?.sharedMaterial?.name ?? "nothing"}\n");
		var castle = go.GetComponent<Castle>();
		if (castle != null)
			units.Add($"{(go.tag.Contains("Enemy") ? "enemy" : "player")} castle {go.name} lives {castle.lives:0} at {At(t)}\n");
		foreach (Transform child in t) Walk(child, path + "/", s, units);
	}

	static string At(Transform t) => $"({t.position.x:0.0}, {t.position.y:0.0}, {t.position.z:0.0})";

	static string Describe(GameObject go)
	{
		string s = null;
		foreach (var c in go.GetComponents<Component>())
		{
			if (c is Behaviour b && !b.enabled) continue;
			var d = c switch
			{
				Text text => $" \"{text.text}\"",
				TMP_Text tmp => $" \"{tmp.text}\"",
				Button button => button.interactable ? " [button]" : " [button, off]",
				Slider slider => $" slider {slider.value:0.##}",
				Scrollbar bar => $" scrollbar {bar.value:0.##}",
				Image image => image.sprite != null && !string.IsNullOrEmpty(image.sprite.name) ? $" <{image.sprite.name}>" : "",
				SpriteRenderer sprite => sprite.sprite != null ? $" <{sprite.sprite.name}>" : "",
				Canvas => "",
				_ => null
			};
			if (d != null) s += d;
		}
		return s;
	}
}
