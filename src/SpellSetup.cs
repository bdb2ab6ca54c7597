/// <summary>
/// Per campaign, the level index from which each spell may be cast.
/// </summary>
public static class SpellSetup
{
    public static DictionaryFixed<Campaign, DictionaryFixed<SpellKind, int>> AvailableSpells = new DictionaryFixed<Campaign, DictionaryFixed<SpellKind, int>>
    {
        {
            Campaign.FirstCampaign, new DictionaryFixed<SpellKind, int>
            {
                { SpellKind.None, 1 },
                { SpellKind.Random, 1 },
                { SpellKind.Pause, 1 },
                { SpellKind.Rewind, 2 },
                { SpellKind.Slow, 3 }
            }
        }
    };
}
