/*
 * Stores a path point, its left and right handle offsets, and per-segment flags.
 */
using UnityEngine;

[System.Serializable]
public class PathNode
{
	public Vector2 position;
	public Vector2 left;
	public Vector2 right;
	public int sortingLayer;
	public bool instant;
	public int segmentMult = 1;
}
