// Stand-in for the engine's Debug (UnityEngine), written for this project.
namespace UnityEngine
{
	// Goes to EngineHost.Log, each line with its kind in front.
	public static class Debug
	{
		public static void Log (object message) { Write ("Log: ", message); }
		public static void LogWarning (object message) { Write ("Warning: ", message); }
		public static void LogError (object message) { Write ("Error: ", message); }

		static void Write (string kind, object message)
		{
			var log = EngineHost.Log;
			if (log != null) log (kind + (message == null ? "Null" : message.ToString ()));
		}
	}
}
