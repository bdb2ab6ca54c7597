using UnityEngine;

/// <summary>
/// Reads and changes The.progress. Level indexes start at 1; a campaign's maxUnlockedLevelIndex is
/// its highest open level, so a level counts as completed once its index is below it.
/// </summary>
public static class ProgressLogic
{
    /// <summary>
    /// A campaign missing from the save is added, opened on its first level.
    /// </summary>
    public static CampaignProgress GetCampaignProgress(Campaign campaign)
    {
        CampaignProgress campaignProgress;
        if (!The.progress.campaignProgress.TryGetValue(campaign, out campaignProgress))
        {
            campaignProgress = new CampaignProgress { maxUnlockedLevelIndex = (pint)1 };
            The.progress.campaignProgress[campaign] = campaignProgress;
        }
        return campaignProgress;
    }

    /// <summary>
    /// A level never played gets an empty progress that is not stored; Lose and SetLevelCompleted
    /// store one when there is something to keep.
    /// </summary>
    public static LevelProgress GetLevelProgress(Campaign campaign, int index)
    {
        LevelProgress levelProgress;
        if (!GetCampaignProgress(campaign).levelProgress.TryGetValue(index, out levelProgress))
        {
            levelProgress = new LevelProgress();
        }
        return levelProgress;
    }

    public static bool IsLevelCompleted(LevelConfig level)
    {
        return level.Index < (int)GetCampaignProgress(level.Campaign).maxUnlockedLevelIndex;
    }

    /// <summary>
    /// Keeps the best score, opens the next level and saves.
    /// </summary>
    public static void SetLevelCompleted(Campaign campaign, int index, int score)
    {
        CampaignProgress campaignProgress = GetCampaignProgress(campaign);
        LevelProgress levelProgress;
        if (!campaignProgress.levelProgress.TryGetValue(index, out levelProgress))
        {
            levelProgress = new LevelProgress();
            campaignProgress.levelProgress[index] = levelProgress;
        }
        levelProgress.MaxScores = Mathf.Max(levelProgress.MaxScores, score);
        campaignProgress.maxUnlockedLevelIndex = (pint)Mathf.Max((int)campaignProgress.maxUnlockedLevelIndex, index + 1);
        Saves.SaveProgress();
    }

    public static int GetStars(LevelConfig level)
    {
        return level.GetStars(GetLevelProgress(level.Campaign, level.Index).MaxScores);
    }

    /// <summary>
    /// The highest open level of the highest open campaign; null once all its levels are won.
    /// </summary>
    public static LevelConfig GetNextUnlockedLevel()
    {
        CampaignLevelIndex max = GetMaxUnlockedLevelAndCampaign();
        LevelConfig level = CampaignConfig.GetCampaign(max.campaign).GetLevelByIndex(max.levelIndex, false);
        if (level == null || IsLevelCompleted(level))
        {
            return null;
        }
        return level;
    }

    /// <summary>
    /// The map is skipped while there is a level to go on with.
    /// </summary>
    public static bool CanSkipMap()
    {
        return GetNextUnlockedLevel() != null;
    }

    public static bool IsGameCompleted()
    {
        foreach (CampaignConfig campaign in CampaignSetup.Campaigns.Values)
        {
            if (GlobalSetup.AllowedCampaigns.Contains(campaign.Campaign) && !IsCampaignCompleted(campaign.Campaign))
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsCampaignCompleted(Campaign campaign)
    {
        foreach (LevelConfig level in CampaignConfig.GetCampaign(campaign).Levels)
        {
            if (!IsLevelCompleted(level))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Open: allowed, its requirements met and every campaign it requires completed.
    /// </summary>
    public static bool IsCampaignOpen(CampaignConfig campaign)
    {
        if (!GlobalSetup.AllowedCampaigns.Contains(campaign.Campaign) || !campaign.levelRequirements.Fits(campaign.Campaign))
        {
            return false;
        }
        foreach (Campaign required in campaign.Requirements)
        {
            if (!IsCampaignCompleted(required))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The highest open level of the highest open campaign, at most the campaign's last level.
    /// </summary>
    public static CampaignLevelIndex GetMaxUnlockedLevelAndCampaign()
    {
        Campaign campaign = GetMaxUnlockedCampaign();
        int index = Mathf.Min((int)GetCampaignProgress(campaign).maxUnlockedLevelIndex, CampaignConfig.GetCampaign(campaign).GetLevelCount());
        return new CampaignLevelIndex(campaign, index);
    }

    /// <summary>
    /// The last open campaign in CampaignSetup's order; None when none is open.
    /// </summary>
    public static Campaign GetMaxUnlockedCampaign()
    {
        Campaign result = Campaign.None;
        foreach (CampaignConfig campaign in CampaignSetup.Campaigns.Values)
        {
            if (IsCampaignOpen(campaign))
            {
                result = campaign.Campaign;
            }
        }
        return result;
    }
}
