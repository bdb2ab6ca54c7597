// Stand-in for the engine's Mesh (UnityEngine), written for this project.
namespace UnityEngine
{
	// Plain data: nothing is drawn, so bounds and normals are not worked out.
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];

		public void Clear ()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
			colors = new Color[0];
		}

		public void RecalculateBounds () { }
		public void RecalculateNormals () { }
	}
}
