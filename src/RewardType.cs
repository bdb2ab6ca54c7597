/// <summary>
/// Names five reward types: rubies, gold, item, life and stars.
/// </summary>
public enum RewardType
{
	RUBIES,
	GOLD,
	ITEM,
	LIFE,
	STARS
}
