/*
 * Names three VIP bonus rewards, a chained bonus and a registration bonus.
 */
using UnityEngine;

public enum BonusKind
{
	VipBonusGold,
	VipBonusStars,
	VipBonusRubies,
	ChainedBonus,
	RegistrationBonus
}
