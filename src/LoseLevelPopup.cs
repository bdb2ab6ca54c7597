/*
 * Opens a popup with the current level's text for the lost condition and one OK button; The.level
 * must be set.
 */
using System;
using UnityEngine;

public class LoseLevelPopup : IngamePopup
{
    public static void ShowPopup(LostCondition condition, Action onLose)
    {
        Open<LoseLevelPopup>(The.level.GetLostTargetText(condition), new string[] { Localization.Get("OK") }, onLose);
    }
}
