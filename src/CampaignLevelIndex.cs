using UnityEngine;

/// <summary>
/// A level by its campaign and its index in the campaign (from 1).
/// </summary>
public class CampaignLevelIndex
{
    public Campaign campaign;
    public int levelIndex;

    public CampaignLevelIndex(Campaign campaign, int levelIndex)
    {
        this.campaign = campaign;
        this.levelIndex = levelIndex;
    }

    /// <summary>
    /// Levels counted across campaigns by EnumHelper.CampaignToInt, e.g. index 3 of FirstCampaign gives 3.
    /// </summary>
    public static int GetLevelNumber(Campaign campaign, int index)
    {
        return CampaignSetup.maxLevelsPerCampaign * (EnumHelper.CampaignToInt(campaign) - 1) + index;
    }

    public static int GetLevelNumber(LevelConfig level)
    {
        return GetLevelNumber(level.Campaign, level.Index);
    }

    public static CampaignLevelIndex ConvertLevelConfig(LevelConfig level)
    {
        return new CampaignLevelIndex(level.Campaign, level.Index);
    }

    /// <summary>
    /// The next level of the same campaign; the last level stays the last.
    /// </summary>
    public static CampaignLevelIndex GetNextLevelConfig(LevelConfig level)
    {
        int last = CampaignConfig.GetCampaign(level.Campaign).GetLevelCount();
        return new CampaignLevelIndex(level.Campaign, Mathf.Min(level.Index + 1, last));
    }
}
