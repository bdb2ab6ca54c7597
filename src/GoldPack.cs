using UnityEngine;

/// <summary>
/// Names six gold pack sizes, from Pack25 up to Pack1000.
/// </summary>
public enum GoldPack
{
	Pack25,
	Pack50,
	Pack100,
	Pack200,
	Pack500,
	Pack1000
}
