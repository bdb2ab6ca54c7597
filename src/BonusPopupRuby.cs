/*
 * Opens a ruby bonus popup with localized text holding the bonus amount and one Collect button.
 */
using System;
using UnityEngine;

public class BonusPopupRuby : IngamePopup
{
    public static void ShowPopup(BonusResponse bonus, Action onClose)
    {
        Open<BonusPopupRuby>(string.Format(Localization.Get("BonusRuby"), bonus.amount), new string[] { Localization.Get("Collect") }, onClose);
    }
}
