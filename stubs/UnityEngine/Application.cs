// Stand-in for the engine's Application (UnityEngine), written for this project.
namespace UnityEngine
{
	// Scenes are the builders the host registers (EngineHost.RegisterScene); a load happens at the end
	// of the frame.
	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static int loadedLevel { get { return EngineHost.loadedLevel; } }

		public static void LoadLevel (int index)
		{
			if (index >= 0) EngineHost.nextScene = index;
		}

		public static void LoadLevel (string name) { LoadLevel (Index (name)); }

		// Null for a scene that was never registered.
		public static AsyncOperation LoadLevelAsync (int index)
		{
			if (!EngineHost.HasScene (index)) {
				Debug.LogError ("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation { scene = index };
			EngineHost.loads.Add (op);
			return op;
		}

		public static AsyncOperation LoadLevelAsync (string levelName) { return LoadLevelAsync (Index (levelName)); }
		public static bool CanStreamedLevelBeLoaded (int levelIndex) { return EngineHost.HasScene (levelIndex); }
		public static bool CanStreamedLevelBeLoaded (string levelName) { return EngineHost.SceneIndex (levelName) >= 0; }

		static int Index (string name)
		{
			int index = EngineHost.SceneIndex (name);
			if (index < 0) Debug.LogError ("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return index;
		}
	}
}
