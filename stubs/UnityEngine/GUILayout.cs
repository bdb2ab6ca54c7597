// Stand-in for the engine's GUILayout (UnityEngine), written for this project.
namespace UnityEngine
{
	// Immediate-mode UI: buttons and labels drawn in a frame are listed in EngineHost.GuiButtons and
	// GuiLabels; a button returns true in the OnGUI after the host clicks its label. Nothing is laid out,
	// so spaces and groups place nothing.
	public static class GUILayout
	{
		public static bool Button (string text)
		{
			EngineHost.GuiButtons.Add (text);
			if (EngineHost.guiClick != text) return false;
			EngineHost.guiClick = null;
			return true;
		}

		public static void Label (string text) { EngineHost.GuiLabels.Add (text); }
		public static void Space (float pixels) { }
		public static void FlexibleSpace () { }
		public static void BeginHorizontal () { }
		public static void EndHorizontal () { }
		public static void BeginVertical () { }
		public static void EndVertical () { }
	}
}
