// Stand-in for the engine's WaitForSeconds (UnityEngine), written for this project.
namespace UnityEngine
{
	// Seconds of scaled time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
