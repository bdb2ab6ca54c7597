// Stand-in for NGUI's Localization, written for this project.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> strings;

	// The text for key from Resources/Localization (`KEY,English` lines); the key itself where it has none.
	public static string Get (string key)
	{
		if (strings == null)
			strings = Read ((Resources.Load ("Localization") as TextAsset).text);
		string text;
		return strings.TryGetValue (key, out text) ? text : key;
	}

	// The first comma ends the key; a `\n` in the text stands for a line break.
	static Dictionary<string, string> Read (string file)
	{
		Dictionary<string, string> result = new Dictionary<string, string> ();
		foreach (string line in file.Split ('\n')) {
			int comma = line.IndexOf (',');
			if (comma > 0)
				result[line.Substring (0, comma)] = line.Substring (comma + 1).TrimEnd ('\r').Replace ("\\n", "\n");
		}
		return result;
	}
}
