/// <summary>
/// NotSet is 0, so an unset field reads as NotSet; CheckAndFix turns it into Scores.
/// </summary>
public enum WinCondition
{
	NotSet,
	None,
	Scores,
	DestroyTargetItems,
	CollectTargetItems,
	ShowTargetItems,
	DestroyAllJelly,
	DestroyAllChocolate
}
