/// <summary>
/// Names four body slots, head, body and both arms, plus None.
/// </summary>
public enum ItemSlot
{
	None,
	
	Head,
	Body,
	RightArm,
	LeftArm,
}
