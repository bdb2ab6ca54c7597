/// <summary>
/// Names three unlock states; Unlocked comes first and so is the default.
/// </summary>
public enum UnlockState {
	Unlocked,
	RequirementsNotMet,
	Locked
}
