/*
 * Names four directions, a center zone and a None value.
 */
using UnityEngine;

public enum ArcadeZone
{
	Down,
	Up,
	Left,
	Right,
	Center,
	None
}
