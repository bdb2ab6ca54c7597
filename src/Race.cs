using UnityEngine;

/// <summary>
/// Holds only a None value, so no race is distinguished.
/// </summary>
public enum Race
{
	None
}
