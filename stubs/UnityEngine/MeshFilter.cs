// Stand-in for the engine's MeshFilter (UnityEngine), written for this project.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		Mesh meshData;

		// One mesh per filter: mesh and sharedMesh name the same one.
		public Mesh mesh { get { return meshData; } set { meshData = value; } }
		public Mesh sharedMesh { get { return meshData; } set { meshData = value; } }
	}
}
