using UnityEngine;

/// <summary>
/// Names three corner fill choices: Default, Random and Anternation.
/// </summary>
public enum CornerFillKind
{
	Default,
	Random,
	Anternation
}
