/*
 * Opens a popup whose localized text takes the bonus day, the amount and the localized reward-type
 * name, with one Collect button.
 */
using System;
using UnityEngine;

public class DailyBonusPopup : IngamePopup
{
    public static void ShowPopup(BonusResponse bonus, Action onCollect)
    {
        string text = string.Format(Localization.Get("DailyBonus"), bonus.day, bonus.amount, Localization.Get(bonus.rewardType.ToString()));
        Open<DailyBonusPopup>(text, new string[] { Localization.Get("Collect") }, onCollect);
    }
}
