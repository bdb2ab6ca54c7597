/// <summary>
/// Names seven resources, such as Ruby, Life, Gold and Friends.
/// </summary>
public enum ResourceType {
	Ruby,
	Life,
	PremiumAccount,
	Gift,
	Star,
	Gold,
	Friends
}
