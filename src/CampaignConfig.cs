/*
 * Describes one campaign: its race, prerequisite campaigns, level list, unlock rule, music, outro
 * scene and per-level tuning values for dynamic difficulty and handicaps. Level lookups scan
 * Levels in order, matching LevelConfig.Index or Name, and fall back to "None", 0 or null when
 * nothing matches. GetCampaign fetches configs from CampaignSetup.Campaigns, and the handicap
 * getters read their qfloat fields at the level's Index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CampaignConfig
{
    public Campaign Campaign;
    public Race Race;

    public List<Campaign> Requirements;
    public List<LevelConfig> Levels;

    /// <summary>
    /// Defaults to a rule whose Fits returns true, so a campaign without its own rule is held back
    /// only by Requirements and AllowedCampaigns.
    /// </summary>
    public LevelRequirements levelRequirements = new LevelRequirementsNone();

    public qfloat DynamicDifficultyFailInterval = new qfloat();
    public qfloat DynamicDifficultyBonus = new qfloat();

    public List<MusicTrackKind> MusicTrack;

    public string OutroScene;

    public qfloat failsToHandicap;
    public qfloat pathSpeed;
    public qfloat ballsNumber;
    public qfloat ballsToRollOut;

    public string GetLevelName(int index)
    {
        // Only warns here; a null list then returns "None" below instead of reaching the loop.
        if (Levels == null || Levels.Count == 0)
        {
            Debug.LogWarning("Levels count for campaing: " + Campaign + " = " + (Levels == null ? 0 : Levels.Count));
        }
        if (Levels == null) return "None";
        foreach (var level in Levels)
        {
            if (level.Index == index)
            {
                return level.Name;
            }
        }

        return "None";
    }

    /// <summary>
    /// Returns the Index of the first level whose Name matches exactly, or 0 when none does.
    /// </summary>
    public int GetLevelIndex(string levelName)
    {
        foreach (var level in Levels)
        {
            if (level.Name == levelName)
            {
                return level.Index;
            }
        }
        return 0;
    }

    public LevelConfig GetLevelByName(string levelName)
    {
        foreach (var level in Levels)
        {
            if (level.Name == levelName)
            {
                return level;
            }
        }
        return null;
    }

    public bool IsUnlockedByDefault()
    {
        // All three must hold: no prerequisite campaigns, the campaign listed in
        // GlobalSetup.AllowedCampaigns, and levelRequirements.Fits for it.
        return Requirements.Count == 0 && GlobalSetup.AllowedCampaigns.Contains(Campaign) && levelRequirements.Fits(Campaign);
    }

    public LevelConfig GetLevelByIndex(int index, bool assert = true)
    {
        foreach (var level in Levels)
        {
            if (level.Index == index)
            {
                return level;
            }
        }

        // Pass assert as false to probe for a level that may not exist without logging an error.
        if (assert)
        {
            Debug.LogError("Index " + index + " not found for campaign " + Campaign + " ( Level count = " + Levels.Count + ")");
        }

        return null;
    }

    public int GetLevelCount()
    {
        return Levels.Count;
    }

    public static CampaignConfig GetCampaign(Campaign campaign)
    {
        if (CampaignSetup.Campaigns.ContainsKey(campaign) && CampaignSetup.Campaigns[campaign] != null)
        {
            return CampaignSetup.Campaigns[campaign];
        }
        else
        {
            // A missing or null entry logs an error and yields a new, unregistered config with
            // empty lists and an empty outro, so callers can iterate without null checks; each
            // such call builds a fresh object.
            Debug.LogError("Campaigns Setup does not contains campaign: " + campaign);
            return new CampaignConfig
            {
                MusicTrack = new List<MusicTrackKind>(),
                Requirements = new List<Campaign>(),
                OutroScene = string.Empty,
                Levels = new List<LevelConfig>()
            };
        }
    }

    public float GetFailsToHandicap(LevelConfig levelConfig)
    {
        return failsToHandicap.GetValue(levelConfig.Index);
    }

    public float GetHandicap(HandicapType type, LevelConfig levelConfig)
    {
        switch (type)
        {
            case HandicapType.PathSpeed:
                return pathSpeed.GetValue(levelConfig.Index);
            case HandicapType.BallsNumber:
                return ballsNumber.GetValue(levelConfig.Index);
            case HandicapType.BallsToRollOut:
                return ballsToRollOut.GetValue(levelConfig.Index);
            default:
                throw new ArgumentOutOfRangeException("Invalid handicap type: " + type);
        }
    }
}
