using UnityEngine;

/// <summary>
/// The menu scene's logic: on start grants the bonuses due and shows the pending bonus and gift
/// popups; paused and resumed with the game.
/// </summary>
public class MainMenuLogic : MonoBehaviour
{
    private static MainMenuLogic live;

    private void Awake()
    {
        live = this;
    }

    private void Start()
    {
        BonusSetup.GrantRegistrationBonusIfAvailable();
        BonusSetup.GrantChainedBonusIfAvailable();
        // The login's data: filled once a start. Premium is a purchase; only a premium account gets its bonuses.
        if (Auth.loginData == null)
        {
            Auth.loginData = new LoginData();
            if (Wealth.IsPremiumAccount())
            {
                Auth.loginData.bonuses.AddRange(BonusSetup.ProcessAndGetPremiumBonuses());
            }
        }
        GlobalLogic.ShowGiftsAndBonusesPopup();
    }

    public static void Pause()
    {
        if (live != null)
        {
            live.enabled = false;
        }
    }

    public static void Unpause()
    {
        if (live != null)
        {
            live.enabled = true;
        }
    }
}
