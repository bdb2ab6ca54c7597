/*
 * Opens a popup with the localized game-completed text and a single Close button.
 */
using System;
using UnityEngine;

public class CompletedGamePopup : IngamePopup
{
    public static void ShowPopup(Action onClose)
    {
        Open<CompletedGamePopup>(Localization.Get("GameCompleted"), new string[] { Localization.Get("Close") }, onClose);
    }
}
