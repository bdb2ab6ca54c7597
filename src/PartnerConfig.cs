/// <summary>
/// What a partner's build allows. GlobalSetup.EnableDeveloper turns on the developer flags.
/// </summary>
public class PartnerConfig
{
    public bool realMoneyPurchaseDisabled;
    public bool localWealth;
    public bool profilesEnabled;
    public bool keyOptionsEnabled;
    public bool fullMultiplayer;
    public bool multiplayerDisabled;
}
