/// <summary>
/// A bonus given once, e.g. on registration; BonusSetup marks it used in its history.
/// </summary>
public class OneTimeBonus : Bonus {
	public OneTimeBonus(string id, Reward reward) : base(id, BonusType.ONE_TIME, reward) {
	}
}
