/// <summary>
/// A bonus given once, e.g. on registration; BonusSetup marks it used in its history.
/// </summary>
public class OneTimeBonus : Bonus {
	private Reward reward;
	
	public OneTimeBonus(string id, Reward reward) : base(id, BonusType.ONE_TIME) {
		this.reward = reward;
	}
	
	public override Reward GetReward() {
		return reward;
	}
	
	public override Reward GetReward(int day) {
		return reward;
	}
}
