using UnityEngine;

/// <summary>
/// Holds only a None value, so no defeat mode is distinguished.
/// </summary>
public enum DefeatMode
{	
	None,
}
