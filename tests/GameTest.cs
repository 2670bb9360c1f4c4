// What every test shares: a fresh start of the game for each test (no scene objects, the statics of the
// game and the engine as at launch, no input held, an empty PlayerPrefs file, a seeded Random), and short
// ways to run the player's commands and read what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	// The statics of the game (src) and of the engine stand-in as they are before anything runs.
	static readonly List<(FieldInfo field, object value)> LaunchStatics = typeof(GameModel).Assembly.GetTypes()
		.Concat(typeof(GameObject).Assembly.GetTypes())
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToList();

	protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "h7-tests-" + Guid.NewGuid() + ".prefs");

	protected GameTest()
	{
		Engine.Reset();
		foreach (var (field, value) in LaunchStatics) field.SetValue(null, value);
		for (int button = 0; button < 3; button++) Input.SetMouseButton(button, false);
		Input.SetTouches();
		Input.SetKey(KeyCode.Escape, false);
		Prime31.FlurryAnalytics.Events.Clear();
		Prime31.EtceteraAndroid.ReviewPrompts.Clear();
		Player.Setup(PrefsFile, 7);
		Time.timeScale = 1;
	}

	public void Dispose()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = null;
		File.Delete(PrefsFile);
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Player.Execute(command);
	}

	// Lets the game run until the condition holds, at most that many seconds; tells whether it came.
	protected static bool WaitUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += 0.5f) Player.Execute("wait 0.5");
		return condition();
	}

	protected static IEnumerable<GameObject> Shown => Engine.SceneObjects.Where(go => go.activeInHierarchy);

	protected static bool IsShown(string name) => Shown.Any(go => go.name == name);

	protected static GameObject Object(string name) => Engine.SceneObjects.First(go => go.name == name);

	// The text on the shown object of that name (Text or TextMeshPro).
	protected static string TextOf(string name)
	{
		var go = Shown.First(g => g.name == name);
		return go.GetComponent<Text>()?.text ?? go.GetComponent<TMP_Text>().text;
	}

	protected static List<BaseCharacter> Units(bool enemy) => Engine.SceneObjects
		.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<BaseCharacter>())
		.Where(u => u != null && u.IsEnemy() == enemy).ToList();

	// Opens the Game scene on a mission as the map would, with the privacy banner closed unless asked not to.
	protected static void StartMission(int zone = 0, int location = 1, int level = 1, bool closePrivacy = true)
	{
		LocationMissionRegistry.Init();
		GameModel.LocationInfo = LocationMissionRegistry.GetLocationInfo(zone, location);
		GameModel.CurrentLocationIndex = location;
		GameModel.Level = level;
		Engine.LoadScene("Game");
		if (closePrivacy && IsShown("ClosePrivacy")) Do("press ClosePrivacy");
		Engine.Run(0.3f);
	}

	// Places a unit of the selected type on each of these formation grid points.
	protected static void Place(string unit, params float[] xzs)
	{
		Do("press " + unit);
		for (int i = 0; i + 1 < xzs.Length; i += 2) Player.Execute(FormattableString.Invariant($"tap {xzs[i]} {xzs[i + 1]}"));
	}

	// Reads PlayerPrefs back from the saved file, as the next start of the player does.
	protected void ReadSavedPrefs() => PlayerPrefs.FilePath = PrefsFile;

	// The price of the unit type that the unit button of that name picks.
	protected static int PriceOf(string unitButton) =>
		CharacterManager.Instance.GetUnitPrice((int)Host.GetField(Object(unitButton).GetComponent<ButtonSelectCharacter>(), "index"));

	// Marks missions ("zone_location ...") completed, as won battles do.
	protected static void Complete(string missions)
	{
		LocationMissionRegistry.Init();
		foreach (var m in missions.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			LocationMissionRegistry.GetLocationInfo(m[0] - '0', m[2] - '0').IsCompleted = true;
	}
}
