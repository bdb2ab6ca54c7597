/*
 * Names seven artifact kinds, from Crown to UnlockerRuby, plus None.
 */
using UnityEngine;

public enum ArtifactKind
{
	None,
	Crown,
	DeadlyRuby,
	Ring,
	Ruby,
	RubyRing,
	UltimateRuby,
	UnlockerRuby
}
