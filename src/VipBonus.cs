/// <summary>
/// The premium account's bonus: one reward each time it is processed.
/// </summary>
public class VipBonus : Bonus {
	public VipBonus(string id, Reward reward) : base(id, BonusType.VIP, reward) {
	}
}
