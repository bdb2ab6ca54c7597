using System;
using UnityEngine;

/// <summary>
/// The pause menu: the game stays paused while it is open.
/// </summary>
public class LevelPausePopup : IngamePopup
{
    public static void ShowPopup(LevelConfig level, Action onClose)
    {
        GlobalLogic.Pause();
        Action resume = GlobalLogic.Unpause;
        Open<LevelPausePopup>(Localization.Get("Paused"),
            new string[] { Localization.Get("Resume"), Localization.Get("Restart"), Localization.Get("Quit") },
            resume + onClose,
            // Reloading the level undoes the pause itself.
            level.ReloadCurrentLevel,
            () =>
            {
                GlobalLogic.Unpause();
                ScenesLogic.QuitGame();
            });
    }
}
