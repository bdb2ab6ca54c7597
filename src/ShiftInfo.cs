/*
 * Carries a sampled path point with its segment, distances, layer, endpoints and begin/end flags.
 */
using UnityEngine;

public struct ShiftInfo
{
	public Vector2 position;
	public int segment;
	public float segmentLength;
	public float distance;
	public float pathDistance;
	public float pathCompletion;
	public int layer;
	public Vector2 from;
	public Vector2 to;
	public bool begin;
	public bool end;
}
