// Stand-in for the engine's Coroutine (UnityEngine), written for this project.
using System.Collections;

namespace UnityEngine
{
	// A running coroutine: its script, where it is, and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int readyFrame;
		internal double until;
		internal bool done;

		internal Coroutine () { }
	}
}
