/*
 * Holds three bonuses and persists their claim history in PlayerPrefs under "bonusHistory". Each
 * grant reads the history, checks availability, runs the bonus's Process, then saves through
 * UpdateBonusData. Days count as whole UTC days since Utils.UnixStartTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BonusSetup {
	
	private const double MillisecondsPerDay = 86400000d;
	
	/// <summary>
	/// The chained bonus has seven rewards, one per streak day, and a streak length of 7.
	/// </summary>
	private static Dictionary<BonusKind, Bonus> bonuses = new Dictionary<BonusKind, Bonus> {
		{ BonusKind.VipBonusRubies, new VipBonus("vipBonusRubies", new Reward(RewardType.RUBIES, 100)) },
		{ BonusKind.ChainedBonus, new ChainedBonus("chainedBonus", new List<Reward> {
			new Reward(RewardType.RUBIES, 5),
			new Reward(RewardType.RUBIES, 10),
			new Reward(RewardType.RUBIES, 15),
			new Reward(RewardType.RUBIES, 20),
			new Reward(RewardType.RUBIES, 25),
			new Reward(RewardType.RUBIES, 30),
			new Reward(RewardType.RUBIES, 50)
		}, 7) },
		{ BonusKind.RegistrationBonus, new OneTimeBonus("registrationBonus", new Reward(RewardType.RUBIES, 10)) }
	};
	
	public static List<BonusResponse> ProcessAndGetPremiumBonuses() {
		// The response is built before Process runs, and the history read here is not saved
		// afterwards.
		var responses = new List<BonusResponse>() { GetAsBonusResponse(bonuses[BonusKind.VipBonusRubies]) };
		bonuses[BonusKind.VipBonusRubies].Process(GetBonusHistory());
		return responses;
	}
	
	public static Bonus GetBonus(BonusKind bonusKind) {
		return bonuses[bonusKind];
	}
		
	public static void GrantChainedBonusIfAvailable() {
		var historyHolder = GetBonusHistory();
		
		if (IsBonusAvailable(BonusKind.ChainedBonus, historyHolder)) {
			var bonus = GetBonus(BonusKind.ChainedBonus);
			bonus.Process(historyHolder);
			UpdateBonusData(bonus, historyHolder);
			
			Notifications.RemoveAllLocalNotifications();
			// Replaces all pending local notifications with one for the next day.
			Notifications.ScheduleLocalNotification(DateTime.UtcNow.AddDays(1), Localization.Get("DailyBonusBody"), Localization.Get("DailyBonusTitle"));
		}
	}
	
	public static void GrantRegistrationBonusIfAvailable() {
		var historyHolder = GetBonusHistory();
		var history = historyHolder.GetHistory("registrationBonus");
		// A record whose lastUsed is still DateTime.MinValue does not count as claimed.
		if (history != null && history.lastUsed != DateTime.MinValue) {
			return;
		}
		
		Debug.Log("Granting registration bonus");
		var bonus = GetBonus(BonusKind.RegistrationBonus);
		bonus.Process(historyHolder);
		UpdateBonusData(bonus, historyHolder);
	}
	
	/// <summary>
	/// Can write history as a side effect. For the chained bonus: no record creates one and returns
	/// true; a claim on the same day returns false; a gap over one day resets the record and
	/// returns true; any other case returns true.
	/// </summary>
	public static bool IsBonusAvailable(BonusKind bonusKind, BonusHistoryHolder historyHolder) {
		var bonus = GetBonus(bonusKind);
		if (bonus == null) {
			return false;
		}
		
		var history = historyHolder.GetHistory(bonus.bonusId);
		switch (bonus.bonusType) {
			case BonusType.PER_DAY_CHAINED:
				if (history == null) {
					UpdateBonusData(bonus, historyHolder);
					return true;
				}

				// Day index uses truncated whole days. A claim at 23:59 UTC and a check at 00:01
				// differ by one day although only two minutes passed.
				var usedDays = (int) ((history.lastUsed - Utils.UnixStartTime).TotalMilliseconds / MillisecondsPerDay);
				var currentDays = (int) ((DateTime.UtcNow - Utils.UnixStartTime).TotalMilliseconds / MillisecondsPerDay);
				if (usedDays == currentDays) {
					return false;
				}

				Debug.Log("used:" + usedDays + " now:" + currentDays);

				if (currentDays - usedDays > 1) {
					UpdateBonusData(bonus, historyHolder);
					return true;
				}
				if (history.chainedUse <= ((ChainedBonus) bonus).days) {
					return true;
				}
				
				UpdateBonusData(bonus, historyHolder);
				return true;
			case BonusType.ONE_TIME:
				// A missing record is created with default values and saved at once, so
				// availability comes from its oneTimeAllowed.
				if (history == null) {
					history = new BonusHistory();
					historyHolder.AddHistory(bonus.bonusId, history);
					SetHistoryInPrefs(historyHolder);
				}
				return history.oneTimeAllowed;
		}
		
		return false;
	}
	
	/// <summary>
	/// Advances the stored streak. A claim on the next day increments chainedUse and wraps to 1
	/// after the last day (7). A gap of several days starts the streak over. A past lastUsed date with a
	/// full streak becomes -1, and a later pass with -1 restarts at 1. The result is always saved
	/// to PlayerPrefs.
	/// </summary>
	private static void UpdateBonusData(Bonus bonus, BonusHistoryHolder historyHolder) {
		var history = historyHolder.GetHistory(bonus.bonusId);
		switch (bonus.bonusType) {
			case BonusType.PER_DAY_CHAINED:
				if (history == null) {
					// The first record starts the streak at 0, dated now.
					history = new BonusHistory(DateTime.UtcNow, 0);
				} else {
					var usedDays = (int) ((history.lastUsed - Utils.UnixStartTime).TotalMilliseconds / MillisecondsPerDay);
					var currentDays = (int) ((DateTime.UtcNow - Utils.UnixStartTime).TotalMilliseconds / MillisecondsPerDay);
					Debug.Log("Days:" + (currentDays - usedDays));
					if (currentDays - usedDays == 1) {
						history.lastUsed = DateTime.UtcNow;
						if (history.chainedUse == ((ChainedBonus) bonus).days) {
							history.chainedUse = 1;
						} else {
							history.chainedUse++;
						}
					} else if (currentDays - usedDays > 1) {
						history.lastUsed = DateTime.UtcNow;
						history.chainedUse = 0;
					} else if (currentDays == usedDays) {
						// A second update on the same day raises chainedUse without changing
						// lastUsed.
						history.chainedUse++;
					} else {
						if (history.chainedUse == ((ChainedBonus) bonus).days) {
							history.chainedUse = -1;
						} else if (history.chainedUse == -1) {
							history = new BonusHistory(DateTime.UtcNow, 1);
						}
					}
				}
				break;
			case BonusType.ONE_TIME:
				// The new record has oneTimeAllowed false, so later checks report the bonus as
				// unavailable.
				history = new BonusHistory(DateTime.UtcNow, 1);
				history.oneTimeAllowed = false;
				history.lastUsed = DateTime.UtcNow;
				break;
		}
		
		historyHolder.AddHistory(bonus.bonusId, history);
		SetHistoryInPrefs(historyHolder);
	}
	
	public static BonusResponse GetAsBonusResponse(Bonus bonus) {
		var reward = bonus.GetReward();
		if (reward == null) {
			// Thrown when the bonus gives no reward; the overload below does the same for a given
			// day.
			throw new NotImplementedException("Bonus" + bonus.bonusId + " cannot be converted to BonusResponse");
		}
		return new BonusResponse(bonus, reward);
	}
	
	public static BonusResponse GetAsBonusResponse(Bonus bonus, int day) {
		var reward = bonus.GetReward(day);
		if (reward == null) {
			throw new NotImplementedException("Bonus" + bonus.bonusId + " cannot be converted to BonusResponse");
		}
		return new BonusResponse(bonus, reward, day);
	}
	
	public static void SetHistoryInPrefs(BonusHistoryHolder historyHolder) {
		PlayerPrefs.SetString("bonusHistory", historyHolder.Serialize());
	}
	
	public static BonusHistoryHolder GetBonusHistory() {
		return BonusHistoryHolder.Deserialize(PlayerPrefs.GetString("bonusHistory"));
	}
}
