/// <summary>
/// What a player owns, counted in PlayerWealth. PREMIUM_ACCOUNT above 0 means a premium account.
/// </summary>
public enum WealthType
{
	RUBIES,
	LIVES,
	PREMIUM_ACCOUNT
}
