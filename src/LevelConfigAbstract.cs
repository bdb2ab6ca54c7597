/*
 * Base level definition as a Unity component: campaign and index, author and description text, win
 * condition, move, time and score limits, and a random id. CheckAndFix normalises edited values,
 * and the limit properties decide which lose condition applies.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LevelConfigAbstract : MonoBehaviour
{
    public const int AuthorMaxLength = 40;
    public const int AuthorEmailMaxLength = 50;
    public const int DescriptionMaxLength = 200;

    public Campaign Campaign;
    public int Index;

    public string author;
    public string authorEmail;

    public string id;
    public string description;

    public WinCondition WinCondition; 
    public int TimeLimit;

    public int TargetScore = 100000;
    public int MoveLimit = 50;

    public virtual string Name
    {
        // Codename, two-digit index and optional description: codename C, Index 7 and description
        // boss give C07 (boss); an empty description gives just C07.
        get { return string.Format("{0}{1:00}{2}", The.config.codename, Index, (description.Length > 0 ? " (" + description + ")" : String.Empty)); }
    }

    public virtual void CheckAndFix()
    {
        MoveLimit = Mathf.Max(0, MoveLimit);
        TimeLimit = Mathf.Max(0, TimeLimit);
        TargetScore = Mathf.Max(1, TargetScore);

        author = Utils.LimitLength(author, AuthorMaxLength);
        authorEmail = Utils.LimitLength(authorEmail, AuthorEmailMaxLength);
        description = Utils.LimitLength(description, DescriptionMaxLength);

        if(WinCondition == WinCondition.NotSet) WinCondition = WinCondition.Scores;

        // Every level ends up with some limit: if both are 0 after clamping, MoveLimit becomes 1.
        if (!IsTimeLimit && !IsMoveLimit)
        {
            MoveLimit = 1;
        }
    }

    public string GetLevelName()
    {
        return Name;
    }

    public string GetTargetText()
    {
        var targetScoreText = string.Format(Localization.Get("TargetScore"), TargetScore);

        return targetScoreText.Trim();
    }

    public bool IsTimeLimit
    {
        get { return TimeLimit > 0; }
    }

    public bool IsMoveLimit
    {
        get { return MoveLimit > 0; }
    }

    public LoseConditionForLevelArrange LoseConditionForLevelArrange
    {
        // A move limit takes precedence over a time limit; ClearBoard applies only when both are
        // 0.
        get { return (IsMoveLimit ? LoseConditionForLevelArrange.MoveLimit : (IsTimeLimit ? LoseConditionForLevelArrange.TimeLimit : LoseConditionForLevelArrange.ClearBoard)); }
    }

    public int IndexTotal
    {
        get { return CampaignLevelIndex.GetLevelNumber(Campaign, Index); }
    }

    public void AssignRandomUid()
    {
        string uid = string.Empty;

        byte[] array = new byte[16];
        // Builds 16 random bytes, each as two lowercase hex digits, for a 32-character id; PadLeft
        // turns a byte of 10, "a", into "0a".
        for (int i = 0; i < 16; i++)
        {
            array[i] = (byte)Random.Range(0, 255);
            uid += array[i].ToString("x").PadLeft(2, '0');
        }

        id = uid;
    }

    public Race GetRace()
    {
        return CampaignConfig.GetCampaign(Campaign).Race;
    }
}
