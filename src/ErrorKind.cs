using UnityEngine;

/// <summary>
/// Ranks message severity from Debug up to Fatal, with None first.
/// </summary>
public enum ErrorKind
{
	None,
	Debug,
	Warning,
	Error,
	Fatal
}
