using System.Collections.Generic;

/// <summary>
/// The player's friends and the gifts they sent, as a social network would fill them; there is
/// none here, so there are no friends and no gifts.
/// </summary>
public static class Friends
{
    public static List<Gift> currentGifts = new List<Gift>();

    public static int GetFriendsCount()
    {
        return 0;
    }

    public static FriendInfo GetMyInfo()
    {
        return null;
    }
}
