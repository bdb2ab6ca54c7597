/*
 * Per-kind artifact settings: icon, gold and ruby prices, durability, upgrade and repair costs,
 * level cap, drop chances per monster kind, optional expiry and a collect callback.
 */
using System;
using System.Collections.Generic;

public class ArtifactsConfig
{
    public string Icon;

    public int SellPriceGold;
    public bool CanSell;
    /// <summary>
    /// Entries in ArtifactsSetup that leave these unset keep 1000 gold to buy, a 3600 durability
    /// lifetime and a cap of 10 levels.
    /// </summary>
    public int BuyPriceGold = 1000;
    public int BuyPriceRuby;
    public float DurabilityLifeTime = 3600;
    public int UpgradeCostGold;
    public int MaxArtifactLevel = 10;
    public lfloat UpgradeProbability;
    public lfloat RepairCostRubies;
    public lfloat RepairCostGold;

    public Dictionary<MonsterKind, lfloat> MonsterDrop = new Dictionary<MonsterKind, lfloat>();

    internal lfloat ShopArtifactLevelMax;
    internal lfloat ShopArtifactLevelMin;
    internal lfloat RandomWeight;

    public float? ExpireSeconds;

    public Action<Artifact> OnCollectCallback;
    public bool Obsolete;

    internal int GetArtifactBuyPrice(int artifactLevel)
    {
        return BuyPriceGold;
    }
}
