/*
 * Opens a gold bonus popup with localized text holding the bonus amount and one Collect button.
 */
using System;
using UnityEngine;

public class BonusPopupGold : IngamePopup
{
    public static void ShowPopup(BonusResponse bonus, Action onClose)
    {
        Open<BonusPopupGold>(string.Format(Localization.Get("BonusGold"), bonus.amount), new string[] { Localization.Get("Collect") }, onClose);
    }
}
