// Stand-in for the engine's WaitForEndOfFrame (UnityEngine), written for this project.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
