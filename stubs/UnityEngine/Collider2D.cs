// Stand-in for the engine's Collider2D (UnityEngine), written for this project.
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
	}
}
