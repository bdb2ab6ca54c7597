// Stand-in for the Ferr2D path plug-in's Ferr2D_Path, written for this project.
using System.Collections.Generic;
using UnityEngine;

public class Ferr2D_Path : MonoBehaviour
{
	public List<Vector2> pathVerts = new List<Vector2> ();
	public bool closed;

	// Hands the current vertices on to the terrain on this object.
	public void UpdateDependants (bool aFullRebuild)
	{
		Ferr2DT_PathTerrain terrain = GetComponent<Ferr2DT_PathTerrain> ();
		if (terrain != null)
			terrain.RecreatePath (aFullRebuild);
	}
}
