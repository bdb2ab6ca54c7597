using System;
using UnityEngine;

public class LiveLostPopup : IngamePopup
{
    /// <summary>
    /// A premium account loses no life, so it is told so instead of the lives left.
    /// </summary>
    public static void ShowPopup(LostCondition condition, int lives, bool premium, Action onClose)
    {
        string text = premium ? Localization.Get("LivesPremium") : string.Format(Localization.Get("LivesLeft"), lives);
        Open<LiveLostPopup>(text, new string[] { Localization.Get("OK") }, onClose);
    }
}
