using System;
using UnityEngine;

/// <summary>
/// Offers to send a gift to every friend; either button then goes on with onClose.
/// </summary>
public class SendMassGiftPopup : IngamePopup
{
    public static void ShowPopup(Action onSend, Action onClose)
    {
        Open<SendMassGiftPopup>(Localization.Get("SendMassGift"),
            new string[] { Localization.Get("Send"), Localization.Get("Close") },
            onSend + onClose, onClose);
    }
}
