// Stand-in for the engine's PlayerPrefs (UnityEngine), written for this project.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Kept in the file given to UseFile (JSON, written on every change), or in memory only.
	// Each value is kept as text behind its type letter (i, s), so reading it as another type gives the default.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string> ();
		static string file;

		public static void UseFile (string path)
		{
			file = path;
			values = path != null && File.Exists (path)
				? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (path))
				: new Dictionary<string, string> ();
		}

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static int GetInt (string key, int defaultValue = 0)
		{
			string v;
			return values.TryGetValue (key, out v) && v [0] == 'i' ? int.Parse (v.Substring (1), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			string v;
			return values.TryGetValue (key, out v) && v [0] == 's' ? v.Substring (1) : defaultValue;
		}

		public static void SetInt (string key, int value) { Set (key, "i" + value.ToString (CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set (key, "s" + value); }

		public static void DeleteKey (string key)
		{
			values.Remove (key);
			Save ();
		}

		public static void DeleteAll ()
		{
			values.Clear ();
			Save ();
		}

		public static void Save ()
		{
			if (file != null) File.WriteAllText (file, JsonSerializer.Serialize (values));
		}

		static void Set (string key, string value)
		{
			values [key] = value;
			Save ();
		}
	}
}
