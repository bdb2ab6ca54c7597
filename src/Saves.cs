using UnityEngine;

/// <summary>
/// Keeps the campaign progress in PlayerPrefs. This part of the game has no save server, so the
/// server save is kept locally too. Editor, server and dev levels play on a throwaway default save,
/// which is never written over the campaign's.
/// </summary>
public static class Saves
{
    public static void SaveProgress()
    {
        if (The.gameKind != GameKind.Campaign)
        {
            return;
        }
        PlayerPrefs.SetString("progress", The.progress.Serialize());
        PlayerPrefs.Save();
    }

    public static void SaveProgressToServer()
    {
        SaveProgress();
    }
}
