/// <summary>
/// Pairs a gift's type with the name of whoever sent it.
/// </summary>
public class Gift
{
    public GiftType type;
    public string fromName;
}
