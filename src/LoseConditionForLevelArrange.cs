using UnityEngine;

/// <summary>
/// Names move limit, time limit and clear-board conditions, plus None.
/// </summary>
public enum LoseConditionForLevelArrange
{
	None,
	MoveLimit,
	TimeLimit,
	ClearBoard
}
