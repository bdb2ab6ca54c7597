using UnityEngine;

/// <summary>
/// Names map scroll axes, from None through Both and BothVertical.
/// </summary>
public enum MapScrollType
{
	None,
	Horizontal,
	Vertical,
	Both,
	BothVertical
}
