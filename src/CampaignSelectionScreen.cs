using System;
using UnityEngine;

/// <summary>
/// Lists the campaigns open to the player; picking one opens the map.
/// </summary>
public class CampaignSelectionScreen : IngamePopup
{
    /// <summary>
    /// Without closable the player must pick a campaign.
    /// </summary>
    public static void ShowPopup(bool closable)
    {
        CampaignSelectionScreen popup = Open<CampaignSelectionScreen>(Localization.Get("SelectCampaign"), new string[0]);
        foreach (CampaignConfig campaign in CampaignSetup.Campaigns.Values)
        {
            if (ProgressLogic.IsCampaignOpen(campaign))
            {
                popup.AddButton(Localization.Get(campaign.Campaign.ToString()), ScenesLogic.LoadMap);
            }
        }
        if (closable)
        {
            popup.AddButton(Localization.Get("Close"), null);
        }
    }
}
