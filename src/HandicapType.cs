using UnityEngine;

/// <summary>
/// Names three handicap targets: path speed, ball count and balls to roll out.
/// </summary>
public enum HandicapType
{
	PathSpeed,
	BallsNumber,
	BallsToRollOut
}
