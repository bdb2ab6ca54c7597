using UnityEngine;

public static class OnlineSaves
{
    /// <summary>
    /// Loads the saved progress into The.progress; a player with no save gets a default one.
    /// </summary>
    public static void Reinit()
    {
        if (PlayerPrefs.HasKey("progress"))
        {
            The.progress = Progress.Deserialize(PlayerPrefs.GetString("progress"));
        }
        else
        {
            The.progress = Progress.CreateDefaultSave();
        }
    }
}
