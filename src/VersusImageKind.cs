using UnityEngine;

/// <summary>
/// Names Small and Big image kinds, with Max after them as their count.
/// </summary>
public enum VersusImageKind
{
	Small,
	Big,
	Max
}
