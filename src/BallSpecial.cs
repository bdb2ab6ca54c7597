/*
 * Names five special ball effects, such as Bomb, plus None.
 */
using UnityEngine;

public enum BallSpecial
{
	None,
	Rainbow,
	Slow,
	Bomb,
	Cannon,
	ColorSplash
}
