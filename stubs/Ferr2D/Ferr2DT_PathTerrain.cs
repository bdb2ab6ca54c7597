// Stand-in for the Ferr2D path plug-in's Ferr2DT_PathTerrain, written for this project.
using System.Collections.Generic;
using UnityEngine;

// Drawn through the mesh renderer it requires, so its `renderer` is that MeshRenderer.
[RequireComponent (typeof(MeshFilter), typeof(MeshRenderer))]
public class Ferr2DT_PathTerrain : MonoBehaviour
{
	public bool createCollider;
	public bool splitCorners;
	public bool smoothPath;
	public int splitCount;

	// The path's vertices as of the last rebuild.
	public List<Vector2> vertices = new List<Vector2> ();

	public void RecreatePath (bool aFullRebuild)
	{
		vertices = new List<Vector2> (GetComponent<Ferr2D_Path> ().pathVerts);
	}
}
