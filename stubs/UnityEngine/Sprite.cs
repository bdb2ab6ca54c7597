// Stand-in for the engine's Sprite (UnityEngine), written for this project.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
