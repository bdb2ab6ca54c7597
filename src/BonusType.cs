/*
 * Names bonus schedules: daily, chained daily, one-time, referral and VIP.
 */
using UnityEngine;

public enum BonusType
{
	PER_DAY,
	PER_DAY_CHAINED,
	ONE_TIME,
	REFERRAL,
	VIP
}
