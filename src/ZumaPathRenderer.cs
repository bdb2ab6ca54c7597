/*
 * Draws a ZumaPath as a generated mesh with one unit quad per path node. The mesh is rebuilt on
 * every Update, also in edit mode because of ExecuteInEditMode. FillMesh gathers vertex data from
 * SimpleFill and writes it into the MeshFilter's shared mesh. GetMeshFilter finds or adds the
 * MeshRenderer and MeshFilter on first use and caches them in fields.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ZumaPathRenderer : MonoBehaviour
{
	public ZumaPath path;
	public Material pathMaterial;
	public int segmentCount;

	MeshRenderer meshRenderer;
	MeshFilter meshFilter;

	private void Update ()
	{
		FillMesh ();
	}

	protected void SimpleFill(List<Vector3> verts,
	                          List<Vector2> uvs,
	                          List<Color> cols,
	                          List<int> tris)
	{
		var top_left = new Vector2(0,0);
		var bottom_right = new Vector2(1,1);

		int seg = 0;
		foreach (var node in path.nodes) {
			Color32 sc = new Color32(255,255,255,255);
			var pos = new Vector4(node.position.x, node.position.y, node.position.x + 1.0f, node.position.y + 1.0f);

			// Each node adds four vertices at (x,y), (x,y+1), (x+1,y+1) and (x+1,y), and two
			// triangles (0,3,1) and (2,1,3). The seg*4 offset keeps each quad's indices apart from
			// earlier ones, and every vertex is opaque white.
			tris.Add(0 + seg*4);
			tris.Add(3 + seg*4);
			tris.Add(1 + seg*4);
			tris.Add(2 + seg*4);
			tris.Add(1 + seg*4);
			tris.Add(3 + seg*4);

			verts.Add(new Vector3(pos.x, pos.y));
			verts.Add(new Vector3(pos.x, pos.w));
			verts.Add(new Vector3(pos.z, pos.w));
			verts.Add(new Vector3(pos.z, pos.y));

			uvs.Add(new Vector2(bottom_right.x, top_left.y));
			uvs.Add(new Vector2(bottom_right.x, bottom_right.y));
			uvs.Add(new Vector2(top_left.x, bottom_right.y));
			uvs.Add(new Vector2(top_left.x, top_left.y));

			cols.Add(sc);
			cols.Add(sc);
			cols.Add(sc);
			cols.Add(sc);
			seg++;
		}
	}

	void FillMesh()
	{
		var verts = new List<Vector3>();
		var uvs = new List<Vector2>();
		var cols = new List<Color>();
		var tris = new List<int>();
		SimpleFill(verts, uvs, cols, tris);

		MeshFilter meshFilter = GetMeshFilter();
		// One Mesh, made on the first call and cleared and refilled on every later one.
		if (meshFilter.sharedMesh == null) {
			meshFilter.mesh = new Mesh ();
		}

		Mesh mesh = GetSharedMesh ();
		mesh.Clear ();
		mesh.name = "GeneratedMesh";
		mesh.vertices = verts.ToArray ();
		mesh.triangles = tris.ToArray ();
		mesh.uv = uvs.ToArray ();
		mesh.colors = cols.ToArray ();

		mesh.RecalculateBounds ();
		mesh.RecalculateNormals();
	}

	Mesh GetSharedMesh()
	{
		return GetMeshFilter ().sharedMesh;
	}

	public MeshFilter GetMeshFilter()
	{
		// this != null uses Unity's overloaded equality, which is false once the component is
		// destroyed. In that case only the warning is logged and the cached field is returned.
		if (this != null) {
			if (meshRenderer == null) {
				meshRenderer = transform.GetComponent<MeshRenderer> ();
				if (meshRenderer != null) {
					meshRenderer.castShadows = false;
					meshRenderer.receiveShadows = false;
					Debug.Log("Got mesh renderer");
				}
			}

			// This check runs before a renderer is added, so a freshly added renderer receives
			// pathMaterial on the next call, which Update makes every frame.
			if (meshRenderer != null && meshRenderer.sharedMaterial == null && pathMaterial != null) {
				SetMaterial (pathMaterial);
			}

			if (meshRenderer == null) {
				Debug.Log("Adding meshRenderer!");
				meshRenderer = gameObject.AddComponent<MeshRenderer> ();
				meshRenderer.castShadows = false;
				meshRenderer.receiveShadows = false;
			}

			if (meshFilter == null) {
				meshFilter = meshRenderer.GetComponent<MeshFilter> ();
				if (meshFilter != null) {
					Debug.Log("Got mesh filter from render");
				}
			}
					
			if (meshFilter == null) {
				Debug.Log("Adding mesh filter!");
				meshFilter = gameObject.AddComponent<MeshFilter> ();
			}
			
		} else {
			Debug.LogWarning ("This sprite is already destroyed!");
		}
		return meshFilter;
	}

	void SetMaterial(Material material)
	{
		meshRenderer.sharedMaterial = material;
	}
}
