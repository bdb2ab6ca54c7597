// Stand-in for the engine's GUI (UnityEngine), written for this project.
namespace UnityEngine
{
	// Immediate-mode UI: what is drawn in a frame is listed in EngineHost.GuiLabels.
	public static class GUI
	{
		public static void Label (Rect position, string text) { EngineHost.GuiLabels.Add (text); }
	}
}
