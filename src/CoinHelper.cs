public static class CoinHelper
{
	/// <summary>
	/// How often each kind drops from a match, relative to the others. Score coins only appear at
	/// spawn points, so they never drop.
	/// </summary>
	public static int GetWeight(CoinType type)
	{
		switch (type)
		{
		case CoinType.Debuff:
			return 30;
		case CoinType.Slow:
			return 25;
		case CoinType.Stop:
			return 25;
		case CoinType.RandomBooster:
			return 20;
		default:
			return 0;
		}
	}

	/// <summary>
	/// The spell a caught coin casts; none for the score and debuff coins.
	/// </summary>
	public static SpellKind? GetBooster(CoinType type)
	{
		switch (type)
		{
		case CoinType.Slow:
			return SpellKind.Slow;
		case CoinType.Stop:
			return SpellKind.Pause;
		case CoinType.RandomBooster:
			return SpellKind.Random;
		default:
			return null;
		}
	}
}
