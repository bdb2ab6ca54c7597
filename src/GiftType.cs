using UnityEngine;

/// <summary>
/// Names six gift-related values: LIFE, GIFT, ACCEPT, REJECT, UNLOCK and MESSAGE.
/// </summary>
public enum GiftType {
	LIFE,
	GIFT,
	ACCEPT,
	REJECT,
	UNLOCK,
	MESSAGE
}
