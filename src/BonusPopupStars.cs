/*
 * Opens a star bonus popup with localized text holding the bonus amount and one Collect button.
 */
using System;
using UnityEngine;

public class BonusPopupStars : IngamePopup
{
    public static void ShowPopup(BonusResponse bonus, Action onClose)
    {
        Open<BonusPopupStars>(string.Format(Localization.Get("BonusStars"), bonus.amount), new string[] { Localization.Get("Collect") }, onClose);
    }
}
