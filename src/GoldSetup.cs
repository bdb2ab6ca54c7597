/// <summary>
/// Rubies paid for a won level, per campaign and by level index: every win, and once more on the
/// first win.
/// </summary>
public static class GoldSetup
{
    public static DictionaryFixed<Campaign, qfloat> RubyRewardForMissionEveryWin = new DictionaryFixed<Campaign, qfloat>
    {
        { Campaign.FirstCampaign, new qfloat(0, 1, 1, 1, 1, 2) }
    };

    public static DictionaryFixed<Campaign, qfloat> RubyRewardForMissionOnce = new DictionaryFixed<Campaign, qfloat>
    {
        { Campaign.FirstCampaign, new qfloat(0, 5, 5, 5, 5, 10) }
    };
}
