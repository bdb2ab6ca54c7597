// Stand-in for the engine's Screen (UnityEngine), written for this project.
namespace UnityEngine
{
	// Its size is set by the host (EngineHost.SetScreen).
	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}
}
