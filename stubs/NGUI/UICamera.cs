// Stand-in for NGUI's UICamera, written for this project.
using UnityEngine;

public static class UICamera
{
	// The UI object under the pointer; there is no UI raycast here, so it stays null unless the host sets it.
	public static GameObject hoveredObject;
}
