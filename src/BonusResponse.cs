/// <summary>
/// A granted bonus as the popups show it: the bonus's type, its reward and, for the daily
/// bonus, the streak day.
/// </summary>
public class BonusResponse {
	public BonusType bonusType;
	public RewardType rewardType;
	public int amount;
	public int day;
	
	public BonusResponse(Bonus bonus, Reward reward) : this(bonus, reward, 0) {
	}
	
	public BonusResponse(Bonus bonus, Reward reward, int day) {
		bonusType = bonus.bonusType;
		rewardType = reward.type;
		amount = reward.amount;
		this.day = day;
	}
	
	public override string ToString() {
		return bonusType + " " + amount + " " + rewardType + (day > 0 ? " day " + day : string.Empty);
	}
}
