using UnityEngine;

/// <summary>
/// The prefab that holds the campaign's level configs.
/// </summary>
public class AllLevels : MonoBehaviour
{
    public LevelConfig[] levels;

    /// <summary>
    /// Fixes each level's values and hands it to its campaign, unless the campaign already has a
    /// level with its index.
    /// </summary>
    public void Check()
    {
        foreach (LevelConfig level in levels)
        {
            level.CheckAndFix();
            CampaignConfig campaign = CampaignConfig.GetCampaign(level.Campaign);
            if (campaign.GetLevelByIndex(level.Index, false) == null)
            {
                campaign.Levels.Add(level);
            }
        }
    }
}
