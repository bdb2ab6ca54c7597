/// <summary>
/// Pairs a RewardType with an amount, both set by the constructor and left as public writable
/// fields.
/// </summary>
public class Reward {
	public RewardType type;
	public int amount;
	
	public Reward(RewardType type, int amount) {
		this.type = type;
		this.amount = amount;
	}
}
