using UnityEngine;

/// <summary>
/// Names Dev and Campaign game types, with None as the zero default.
/// </summary>
public enum GameType
{
	None,
	Dev,
	Campaign
}
