using UnityEngine;

/// <summary>
/// Names six plain colors plus Rainbow, with None as the default.
/// </summary>
public enum ColorKind
{
	None,
	Green,
	Purple,
	Red,
	White,
	Yellow,
	Blue,
	Rainbow
}
