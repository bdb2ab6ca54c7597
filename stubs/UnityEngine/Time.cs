// Stand-in for the engine's Time (UnityEngine), written for this project.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow, unscaledNow;
		internal static float delta;
		internal static bool inFixed;

		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;

		// Scaled; inside FixedUpdate they give the fixed step's time and length, as in the engine.
		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
	}
}
