using System;
using System.Collections.Generic;

/// <summary>
/// The daily bonus: one reward per day of a streak of <c>days</c> days (day 1 first).
/// </summary>
public class ChainedBonus : Bonus {
	public int days;
	private List<Reward> rewards;
	
	/// <summary>
	/// A chained bonus has no reward without a day.
	/// </summary>
	public ChainedBonus(string id, List<Reward> rewards, int days) : base(id, BonusType.PER_DAY_CHAINED, null) {
		this.rewards = rewards;
		this.days = days;
	}
	
	/// <summary>
	/// Pays the day that follows the stored streak: BonusSetup advances chainedUse after Process,
	/// so a chainedUse of 0 (first claim) pays day 1, n pays day n + 1, and the last day (days)
	/// wraps to day 1. A chainedUse of -1 (streak restarted) also pays day 1.
	/// </summary>
	public override void Process(BonusHistoryHolder historyHolder) {
		var history = historyHolder.GetHistory(bonusId);
		Grant(GetReward(Math.Max(history.chainedUse, 0) % days + 1));
	}
	
	public override Reward GetReward(int day) {
		if (day < 1 || day > rewards.Count) {
			return null;
		}
		return rewards[day - 1];
	}
}
