using UnityEngine;

/// <summary>
/// Names four difficulty levels, from Easy to Insane, plus None.
/// </summary>
public enum DifficultyLevel
{
	None,
	Easy,
	Normal,
	Hard,
	Insane
}
