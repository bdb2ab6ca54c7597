/// <summary>
/// The partner this build is for: a standalone one, with wealth kept locally and real-money
/// purchases disabled, since there is no billing.
/// </summary>
public static class PartnerSetup
{
    public static PartnerKind partner = PartnerKind.DalderioStandalone;

    public static PartnerConfig currentPartnerConfig = new PartnerConfig
    {
        realMoneyPurchaseDisabled = true,
        localWealth = true,
        multiplayerDisabled = true
    };
}
