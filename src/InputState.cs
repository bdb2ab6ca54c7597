using UnityEngine;

/// <summary>
/// Internal to the assembly; names an input as none, tap or drag.
/// </summary>
internal enum InputState
{
	None,
	Tap,
	Drag
}
