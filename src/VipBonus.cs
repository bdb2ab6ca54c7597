/// <summary>
/// The premium account's bonus: one reward each time it is processed.
/// </summary>
public class VipBonus : Bonus {
	private Reward reward;
	
	public VipBonus(string id, Reward reward) : base(id, BonusType.VIP) {
		this.reward = reward;
	}
	
	public override Reward GetReward() {
		return reward;
	}
	
	public override Reward GetReward(int day) {
		return reward;
	}
}
