using UnityEngine;

/// <summary>
/// Analytics events and the rate and no-ads prompts.
/// </summary>
public static class ZenmerexHelper
{
    public static void SendEventHit(string category, string action, string label, long value)
    {
        Debug.Log(string.Format("Event {0}/{1}/{2} = {3}", category, action, label, value));
    }

    /// <summary>
    /// Rating has no switch in GlobalSetup that turns it on, so no rate prompt is shown.
    /// </summary>
    public static void CheckRate()
    {
    }

    /// <summary>
    /// Offers to remove the ads where GlobalSetup shows them.
    /// </summary>
    public static void CheckNoAds()
    {
        if (GlobalSetup.ShowPremiumAndAdsPopup())
        {
            ConfirmPopup.ShowPopup(Localization.Get("NoAdsOffer"), string.Empty, null, null);
        }
    }
}
