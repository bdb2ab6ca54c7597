using UnityEngine;

/// <summary>
/// A bonus the player can be given; BonusSetup decides when, Process pays it into Wealth.
/// </summary>
public abstract class Bonus {
	public string bonusId;
	public BonusType bonusType;
	protected Reward reward;
	
	protected Bonus(string bonusId, BonusType bonusType, Reward reward) {
		this.bonusId = bonusId;
		this.bonusType = bonusType;
		this.reward = reward;
	}
	
	public virtual void Process(BonusHistoryHolder historyHolder) {
		Grant(GetReward());
	}
	
	public virtual Reward GetReward() {
		return reward;
	}
	
	public virtual Reward GetReward(int day) {
		return reward;
	}
	
	/// <summary>
	/// Rubies and lives go to Wealth; the other reward types have no wealth of their own here.
	/// </summary>
	protected void Grant(Reward reward) {
		switch (reward.type) {
			case RewardType.RUBIES:
				Wealth.Add(WealthType.RUBIES, reward.amount, TransactionType.BonusIncome);
				break;
			case RewardType.LIFE:
				Wealth.Add(WealthType.LIVES, reward.amount, TransactionType.BonusIncome);
				break;
			default:
				Debug.LogError("Bonus " + bonusId + ": no wealth for reward " + reward.type);
				break;
		}
	}
}
