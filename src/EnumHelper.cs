/*
 * Enum helpers: a shared race-to-monster table, campaign-to-integer mapping, and campaign
 * neighbours that are Campaign.None for any input.
 */
using UnityEngine;

public static class EnumHelper{

    public static DictionaryFixed<Race, MonsterKind> RaceMonsterKinds = new DictionaryFixed<Race, MonsterKind>();
	
	/// <summary>
	/// Only FirstCampaign maps to 1; every other value, None included, maps to 0.
	/// </summary>
	public static int CampaignToInt(Campaign c)
	{
        switch (c)
        {
            case Campaign.FirstCampaign:
                return 1;
            default:
                return 0;
        }
    }

    public static Campaign GetPrevCampaign(Campaign campaign)
    {
        return Campaign.None;
    }

    public static Campaign GetNextCampaign(Campaign campaign)
    {
        return Campaign.None;
    }
}
