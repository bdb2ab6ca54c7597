/// <summary>
/// This part of the game has no sign-in service: the player is known by the device id only.
/// </summary>
public static class Auth
{
    public static object currentAuth;

    /// <summary>
    /// Filled by the menu's first start in a run: the bonuses due, shown by GlobalLogic.ShowGiftsAndBonusesPopup.
    /// </summary>
    public static LoginData loginData;

    public static bool IsAuthEnabled()
    {
        return false;
    }

    public static string GetClientUid()
    {
        return GlobalSetup.deviceID;
    }

    public static bool CanGiftsBeSentNow()
    {
        return false;
    }
}
