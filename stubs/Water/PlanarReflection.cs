// Stand-in for the engine water package's PlanarReflection, written for this project.
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
	// The tile and camera of the last call, and how many calls there were.
	public Transform lastTile;
	public Camera lastCamera;
	public int renderedCount;

	public void WaterTileBeingRendered (Transform tile, Camera currentCam)
	{
		lastTile = tile;
		lastCamera = currentCam;
		renderedCount++;
	}
}
