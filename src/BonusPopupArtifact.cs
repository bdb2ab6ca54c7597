/*
 * Opens an artifact bonus popup with localized text holding the bonus amount and one Collect
 * button.
 */
using System;
using UnityEngine;

public class BonusPopupArtifact : IngamePopup
{
    public static void ShowPopup(BonusResponse bonus, Action onClose)
    {
        Open<BonusPopupArtifact>(string.Format(Localization.Get("BonusArtifact"), bonus.amount), new string[] { Localization.Get("Collect") }, onClose);
    }
}
