using UnityEngine;

/// <summary>
/// Names six spell kinds, from Random to AddTime, plus None.
/// </summary>
public enum SpellKind
{
	None,
	Random,
	Pause,
	Rewind,
	Slow,
	AddMoves,
	AddTime
}
