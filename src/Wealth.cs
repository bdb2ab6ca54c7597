using System;

/// <summary>
/// The player's wealth, over the PlayerWealth the game keeps on this device.
/// </summary>
public static class Wealth
{
    /// <summary>
    /// The lives a new player starts with.
    /// </summary>
    public static int startLives = 5;

    private static readonly PlayerWealth wealth = new LocalWealth();

    public static int Get(WealthType type)
    {
        return wealth.Get(type);
    }

    public static void Add(WealthType type, int amount, TransactionType transaction)
    {
        wealth.AddLocally(type, amount, transaction, DateTime.UtcNow);
    }

    /// <summary>
    /// False, and nothing taken, when there is less than amount.
    /// </summary>
    public static bool Consume(WealthType type, int amount, TransactionType transaction)
    {
        return wealth.Consume(type, amount, transaction);
    }

    public static bool IsLivesOk()
    {
        return Get(WealthType.LIVES) > 0;
    }

    /// <summary>
    /// Premium while the PREMIUM_ACCOUNT amount is above 0; nothing in the game grants it.
    /// </summary>
    public static bool IsPremiumAccount()
    {
        return Get(WealthType.PREMIUM_ACCOUNT) > 0;
    }
}
