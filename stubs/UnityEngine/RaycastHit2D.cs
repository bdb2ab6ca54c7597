// Stand-in for the engine's RaycastHit2D (UnityEngine), written for this project.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}
}
