/*
 * Opens a life bonus popup with localized text holding the bonus amount and one Collect button.
 */
using System;
using UnityEngine;

public class BonusPopupLife : IngamePopup
{
    public static void ShowPopup(BonusResponse bonus, Action onClose)
    {
        Open<BonusPopupLife>(string.Format(Localization.Get("BonusLife"), bonus.amount), new string[] { Localization.Get("Collect") }, onClose);
    }
}
