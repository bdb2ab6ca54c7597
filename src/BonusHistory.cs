using System;

/// <summary>
/// When a bonus was last used, the daily streak's count and whether a one-time bonus is still due.
/// </summary>
public class BonusHistory {
	public DateTime lastUsed = DateTime.MinValue;
	public int chainedUse;
	public bool oneTimeAllowed = true;
	
	public BonusHistory() {
	}
	
	public BonusHistory(DateTime lastUsed, int chainedUse) {
		this.lastUsed = lastUsed;
		this.chainedUse = chainedUse;
	}
}
