// Stand-in for the engine's Input (UnityEngine), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Set by the host (EngineHost.SetMouse, SetMouseButton, SetKey); the down and up edges last one frame.
	public static class Input
	{
		internal static Vector3 mouse;
		internal static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> (), keysDown = new HashSet<KeyCode> (), keysUp = new HashSet<KeyCode> ();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only buttons 0 to 2 are kept, so a higher index throws here, while Unity also answers
		/// for its extra mouse buttons.
		/// </summary>
		public static bool GetMouseButton (int button) { return buttons [button]; }
		public static bool GetMouseButtonDown (int button) { return buttonsDown [button]; }
		public static bool GetMouseButtonUp (int button) { return buttonsUp [button]; }
		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains (key); }

		internal static void ClearEdges ()
		{
			Array.Clear (buttonsDown, 0, 3);
			Array.Clear (buttonsUp, 0, 3);
			keysDown.Clear ();
			keysUp.Clear ();
		}

		internal static void Clear ()
		{
			ClearEdges ();
			Array.Clear (buttons, 0, 3);
			keys.Clear ();
			mouse = Vector3.zero;
		}
	}
}
