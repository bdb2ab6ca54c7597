using UnityEngine;

/// <summary>
/// Names eleven tutorial steps covering matches, special candy creation and activation, and jelly.
/// </summary>
public enum TutorialKind
{
	None,
	Match3Horizontal,
	Match3Vertical,
	LineCandyHorizontalCreate,
	LineCandyVerticalCreate,
	LineCandyActivate,
	MegaCandyCreate,
	MegaCandyActivate,
	FantikGCreate,
	FantikTCreate,
	FantikActivate,
	JellyDestroy
}
