/// <summary>
/// Names seventeen shareable events, covering bonuses, unlocks, upgrades, purchases, level ups and
/// wins.
/// </summary>
public enum ShareActionTypes
{
	BonusDaily,
	BonusReferral,
	BonusPerDay,
	BonusOneTime,
	BonusVip,
	CollectArtifact,
	UnlockMonster,
	UnlockSpell,
	UnlockBuilding,
	UpgradeMonster,
	UpgradeSpell,
	UpgradeBuilding,
	BuyItem,
	BuyVip,
	LevelUp,
	Win,
	BuyNoAds
}
