// The host's start (a Unity player's launch): loads the first scene, then runs the commands, one a
// line, from standard input or a file.
// Usage: dotnet run --project player -- [--scene NAME] [--prefs FILE] [--seed N] [--commands FILE]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string scene = "Map", prefs = "player.prefs", commands = null;
		int? seed = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--scene") scene = args[i + 1];
			else if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
			else if (args[i] == "--commands") commands = args[i + 1];
			else Console.WriteLine("unknown option " + args[i]);
		}
		Player.Setup(prefs, seed);
		Engine.LoadScene(scene);
		var input = commands == null ? Console.In : File.OpenText(commands);
		string line;
		while (!Player.Quit && !Application.QuitCalled && (line = input.ReadLine()) != null)
		{
			if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) Console.WriteLine("> " + line.Trim());
			try { Player.Execute(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}
}
