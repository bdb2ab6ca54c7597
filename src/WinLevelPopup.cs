using System;
using UnityEngine;

public class WinLevelPopup : IngamePopup
{
    /// <summary>
    /// Shows this run's score and stars. The share button shows only when a share action is given.
    /// </summary>
    public static void ShowPopup(Action close, Action share, Action replay, Action next)
    {
        int score = (int)GameLogic.GetCurrentScore();
        string text = string.Format(Localization.Get("LevelWon"), score, The.level.GetStars(score));
        WinLevelPopup popup = Open<WinLevelPopup>(text,
            new string[] { Localization.Get("Replay"), Localization.Get("Next"), Localization.Get("Close") },
            replay, next, close);
        if (share != null)
        {
            popup.AddButton(Localization.Get("Share"), share);
        }
    }
}
