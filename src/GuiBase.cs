using System;
using System.Collections.Generic;
using UnityEngine;

public static class GuiBase
{
    /// <summary>
    /// Offers the given level by its number; its play button loads it.
    /// </summary>
    public static void ShowReplayThisLevelPopup(CampaignLevelIndex level)
    {
        ConfirmPopup.ShowPopup(string.Format(Localization.Get("PlayLevel"), CampaignLevelIndex.GetLevelNumber(level.campaign, level.levelIndex)),
            Localization.Get("Play"),
            () =>
            {
                ScenesLogic.LoadLevel(CampaignConfig.GetCampaign(level.campaign).GetLevelByIndex(level.levelIndex));
            }, null);
    }

    /// <summary>
    /// Tells who sent the gift and what it is; either button goes on with onClose.
    /// </summary>
    public static void GiftResponsePopups(Gift gift, List<Gift> gifts, Action onClose)
    {
        ConfirmPopup.ShowPopup(string.Format(Localization.Get("Gift" + gift.type), gift.fromName), Localization.Get("Accept"), onClose, onClose);
    }

    /// <summary>
    /// UI positions are screen pixels.
    /// </summary>
    public static Vector2 FromUIPositionToWorld(Vector3 uiPosition)
    {
        return Camera.main.ScreenToWorldPoint(uiPosition);
    }
}
