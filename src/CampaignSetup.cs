/*
 * Registers one campaign with no levels and no requirements. The static constructor stamps each
 * listed level with its campaign key and logs a warning when Levels is null.
 * GetUnlockedByDefaultCampaigns filters the registry with IsUnlockedByDefault, keeping the
 * registry's iteration order.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CampaignSetup {
	
	public static int maxLevelsPerCampaign = 25;
	
	public static DictionaryFixed<Campaign, CampaignConfig> Campaigns = new DictionaryFixed<Campaign, CampaignConfig> {
		{
			Campaign.FirstCampaign, new CampaignConfig {
				Campaign = Campaign.FirstCampaign,
				MusicTrack = new List<MusicTrackKind>(){MusicTrackKind.InGame},
				Requirements = new List<Campaign>(),
				OutroScene = "HumanFinishComix",
				Levels = new List<LevelConfig>(),
				failsToHandicap = new qfloat(3),
				pathSpeed = new qfloat(-0.1f),
				ballsNumber = new qfloat(-0.1f),
				ballsToRollOut = new qfloat(0),
				DynamicDifficultyFailInterval = new qfloat(3),
				DynamicDifficultyBonus = new qfloat(0.1f)
				
			}
		},
	};
	
	static CampaignSetup() {
		foreach (var campaignPair in Campaigns) {
			if (campaignPair.Value.Levels != null) {
				foreach (var level in campaignPair.Value.Levels) {
					// Levels are declared without a campaign, so the campaign is set here once,
					// before first use.
					level.Campaign = campaignPair.Key;
				}
			} else {
				Debug.LogWarning("No levels in campaign: " + campaignPair.Key);
			}
		}
	}
	
	public static List<CampaignConfig> GetUnlockedByDefaultCampaigns() {
		var withoutRequirements = new List<CampaignConfig>();
		foreach (var c in Campaigns.Values) {
			if (c.IsUnlockedByDefault()) {
				withoutRequirements.Add(c);
			}
		}
		return withoutRequirements;
	}
}
