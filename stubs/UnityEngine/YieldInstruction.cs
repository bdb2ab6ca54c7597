// Stand-in for the engine's YieldInstruction (UnityEngine), written for this project.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
