// Stand-in for a localisation plug-in's API (Language.Get, CurrentLanguage, SwitchLanguage). Its English
// strings ship with the game in Resources/Language/English.txt next to the running assembly, one
// KEY=text a line; a missing key reads as the key itself.
using System;
using System.Collections.Generic;
using System.IO;

public enum LanguageCode { EN }

public static class Language
{
	static LanguageCode current = LanguageCode.EN;
	static Dictionary<string, string> strings;

	public static LanguageCode CurrentLanguage() => current;

	public static void SwitchLanguage(string code)
	{
		if (Enum.TryParse(code, out LanguageCode c)) current = c;
	}

	public static string Get(string key)
	{
		if (strings == null)
		{
			strings = new Dictionary<string, string>();
			foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Language", "English.txt")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
		return strings.TryGetValue(key, out var s) ? s : key;
	}
}
