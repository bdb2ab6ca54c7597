// Stand-in for the engine's Resources (UnityEngine), written for this project.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// Assets the host registers by name, and text files <app folder>/Resources/<name>.txt as TextAssets.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object> ();

		// A GameObject (or a component's GameObject) registered here is an asset: a prefab.
		public static void Register (string name, Object asset)
		{
			var g = asset as GameObject ?? (asset is Component ? ((Component)asset).gameObject : null);
			if ((object)g != null) EngineHost.MarkAsset (g);
			registered [name] = asset;
		}

		public static Object Load (string path) { return Load (path, typeof (Object)); }
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof (T)); }

		// Of a GameObject asset, the component of that type is given when the type is a component.
		public static Object Load (string path, Type systemTypeInstance)
		{
			Object asset;
			if (!registered.TryGetValue (path, out asset)) {
				string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
				if (!File.Exists (file)) return null;
				asset = registered [path] = new TextAsset (File.ReadAllText (file)) { name = Path.GetFileName (path) };
			}
			if (systemTypeInstance.IsInstanceOfType (asset)) return asset;
			var g = asset as GameObject ?? (asset is Component ? ((Component)asset).gameObject : null);
			if ((object)g == null) return null;
			return systemTypeInstance == typeof (GameObject) ? g : g.GetComponent (systemTypeInstance);
		}
	}
}
