using UnityEngine;

/// <summary>
/// Orders seven quality presets: three mobile tiers, then four general levels.
/// </summary>
public enum Quality
{
	LegacyMobile,
	CommonMobile,
	TopMobile,
	Simple,
	Good,
	Beautiful,
	Fantastic
}
