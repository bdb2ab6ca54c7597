using UnityEngine;

/// <summary>
/// Names four ways a loss happens, with TimeOut as the default.
/// </summary>
public enum LostCondition
{
	TimeOut,
	MovesOut,
	ManualLost,
	NoPossibleMoves,
}
