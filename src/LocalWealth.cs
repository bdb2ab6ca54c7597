/*
 * Keeps each amount as a PlayerPrefs int and saves to disk on every write, so Consume, GiveEnchant
 * and AddLocally all go through Get and Set. The time of the last heart increase is stored beside
 * them as a string.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's wealth kept on this device, in PlayerPrefs keys "wealth_&lt;WealthType&gt;". A new
/// player's lives are Wealth.startLives.
/// </summary>
public class LocalWealth : PlayerWealth
{
    private const string LastHeartIncreaseKey = "wealth_LastHeartIncrease";

    private static string Key(WealthType type)
    {
        return "wealth_" + type;
    }

    public int Get(WealthType resourceType)
    {
        // A missing LIVES key reads as the start lives; any other missing key reads as 0, the
        // default of GetInt.
        if (resourceType == WealthType.LIVES && !PlayerPrefs.HasKey(Key(resourceType)))
        {
            return Wealth.startLives;
        }
        return PlayerPrefs.GetInt(Key(resourceType));
    }

    public void Set(WealthType resourceType, int amount)
    {
        PlayerPrefs.SetInt(Key(resourceType), amount);
        PlayerPrefs.Save();
    }

    public bool HasEnchant(WealthType itemType)
    {
        return Get(itemType) > 0;
    }

    public void GiveEnchant(WealthType itemType)
    {
        Set(itemType, 1);
    }

    /// <summary>
    /// Takes value away if there is that much; otherwise takes nothing and returns false.
    /// </summary>
    public bool Consume(WealthType resourceType, int value, TransactionType type)
    {
        int amount = Get(resourceType);
        // Example: with 3 held and value 5, it returns false and 3 stays stored.
        if (amount < value)
        {
            return false;
        }
        Set(resourceType, amount - value);
        return true;
    }

    public DateTime LastHeartIncrease
    {
        get
        {
            string saved = PlayerPrefs.GetString(LastHeartIncreaseKey);
            // The time is stored as the text of its ToBinary long; an unset key gives
            // DateTime.MinValue.
            return saved.Length > 0 ? DateTime.FromBinary(long.Parse(saved)) : DateTime.MinValue;
        }
        set
        {
            PlayerPrefs.SetString(LastHeartIncreaseKey, value.ToBinary().ToString());
            PlayerPrefs.Save();
        }
    }

    public void AddLocally(WealthType key, int amount, TransactionType txType, DateTime when)
    {
        // With no LIVES key yet, the sum starts from the start lives, so adding 1 stores 6.
        Set(key, Get(key) + amount);
    }
}
