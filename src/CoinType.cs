using UnityEngine;

/// <summary>
/// Names six coin kinds, from Small and Big to RandomBooster.
/// </summary>
public enum CoinType
{
	Small,
	Big,
	Debuff,
	Slow,
	Stop,
	RandomBooster
}
