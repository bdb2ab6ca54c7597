using System;
using UnityEngine;

public class ConfirmPopup : IngamePopup
{
    /// <summary>
    /// An empty button text gives the plain OK button.
    /// </summary>
    public static void ShowPopup(string text, string buttonText, Action onOk, Action onClose)
    {
        if (string.IsNullOrEmpty(buttonText))
        {
            buttonText = Localization.Get("OK");
        }
        Open<ConfirmPopup>(text, new string[] { buttonText, Localization.Get("Close") }, onOk, onClose);
    }
}
