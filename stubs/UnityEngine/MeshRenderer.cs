// Stand-in for the engine's MeshRenderer (UnityEngine), written for this project.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
