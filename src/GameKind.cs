using UnityEngine;

/// <summary>
/// Names five game kinds; NotSet comes last, so the zero default is Dev.
/// </summary>
public enum GameKind
{
	Dev,
	Campaign,
	Editor,
	RandomServerLevel,
	NotSet
}
