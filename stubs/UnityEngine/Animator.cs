// Stand-in for the engine's Animator (UnityEngine), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Keeps its parameters; there are no clips or states to play.
	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		public void SetTrigger (string name) { parameters [name] = true; }
		public void SetBool (string name, bool value) { parameters [name] = value; }

		public bool GetBool (string name)
		{
			bool value;
			parameters.TryGetValue (name, out value);
			return value;
		}
	}
}
