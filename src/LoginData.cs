using System.Collections.Generic;

/// <summary>
/// What the game learns at start: the bonuses waiting to be shown.
/// </summary>
public class LoginData
{
    public List<BonusResponse> bonuses = new List<BonusResponse>();
}
