/*
 * Builds the static table that maps each configured ArtifactKind to its ArtifactsConfig, so a
 * lookup by kind returns the one config object stored for that kind. Every entry sells for 1 gold
 * and starts with an empty MonsterDrop map, and all but UnlockerRuby and UltimateRuby cost 100
 * gold to upgrade.
 */
using System;
using System.Collections.Generic;

public static class ArtifactsSetup
{
    /// <summary>
    /// The dictionary is public and its values are shared references, so changes made through a
    /// lookup are seen by every later reader. UltimateRuby alone caps at level 1 and sets
    /// ExpireSeconds to one day, 86400 seconds, from TimeSpan.FromDays(1).
    /// </summary>
    public static Dictionary<ArtifactKind, ArtifactsConfig> Artifacts = new Dictionary<ArtifactKind, ArtifactsConfig>
    {
        {
            ArtifactKind.UnlockerRuby,
            new ArtifactsConfig
            {
                Icon = "UnlockerRuby",
                SellPriceGold = 1,
                MonsterDrop = new Dictionary<MonsterKind, lfloat>()
            }
        },
        {
            ArtifactKind.Crown,
            new ArtifactsConfig
            {
                Icon = "Crown",
                SellPriceGold = 1,
                UpgradeCostGold = 100,
                MonsterDrop = new Dictionary<MonsterKind, lfloat>()
            }
        },
        {
            ArtifactKind.DeadlyRuby,
            new ArtifactsConfig
            {
                Icon = "DeadlyRuby",
                SellPriceGold = 1,
                UpgradeCostGold = 100,
                MonsterDrop = new Dictionary<MonsterKind, lfloat>()
            }
        },
        {
            ArtifactKind.Ring,
            new ArtifactsConfig
            {
                Icon = "Ring",
                SellPriceGold = 1,
                UpgradeCostGold = 100,
                MonsterDrop = new Dictionary<MonsterKind, lfloat>()
            }
        },
        {
            ArtifactKind.Ruby,
            new ArtifactsConfig
            {
                Icon = "Ruby",
                SellPriceGold = 1,
                UpgradeCostGold = 100,
                MonsterDrop = new Dictionary<MonsterKind, lfloat>()
            }
        },
        {
            ArtifactKind.RubyRing,
            new ArtifactsConfig
            {
                Icon = "RubyRing",
                SellPriceGold = 1,
                UpgradeCostGold = 100,
                MonsterDrop = new Dictionary<MonsterKind, lfloat>()
            }
        },
        {
            ArtifactKind.UltimateRuby,
            new ArtifactsConfig
            {
                Icon = "UltimateRuby",
                SellPriceGold = 1,
                MaxArtifactLevel = 1,
                MonsterDrop = new Dictionary<MonsterKind, lfloat>(),
                ExpireSeconds = (float)TimeSpan.FromDays(1).TotalSeconds,
            }
        },
    };
}
