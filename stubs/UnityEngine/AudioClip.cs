// Stand-in for the engine's AudioClip (UnityEngine), written for this project.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
