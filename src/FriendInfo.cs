/// <summary>
/// Holds only a friend's name.
/// </summary>
public class FriendInfo
{
    public string name;
}
