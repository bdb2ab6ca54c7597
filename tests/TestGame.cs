using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the host example on a fresh save and drives it as a player would.
/// </summary>
public static class TestGame
{
    public static readonly StringWriter Output = new StringWriter();

    public static void Setup(string prefsPath = null, int seed = 1)
    {
        GameHost.Out = Output;
        GlobalSetup.cheats = false;
        GameHost.Setup(prefsPath);
        // As in a fresh process: the campaign gets this run's level configs, not the last run's destroyed ones.
        CampaignConfig.GetCampaign(Campaign.FirstCampaign).Levels.Clear();
        Auth.loginData = null;
        UnityEngine.Random.seed = seed;
        IngamePopup.shown.Clear();
    }

    /// <summary>
    /// Starts the game, which opens the menu.
    /// </summary>
    public static void Start(string prefsPath = null, int seed = 1)
    {
        Setup(prefsPath, seed);
        GameHost.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            GameHost.Execute(command);
        }
    }

    /// <summary>
    /// Starts the game and plays the level through the replay popup's play button; adjust changes
    /// the level's settings before its first frame.
    /// </summary>
    public static LevelConfig PlayLevel(int index, Action<LevelConfig> adjust = null, int seed = 1)
    {
        Start(null, seed);
        GuiBase.ShowReplayThisLevelPopup(new CampaignLevelIndex(Campaign.FirstCampaign, index));
        Assert.True(GameHost.Click("Play"));
        string scene = "Level" + index.ToString("D2");
        for (int i = 0; i < 300 && SceneBuilders.Names[Application.loadedLevel] != scene; i++)
        {
            EngineHost.Step();
        }
        Assert.Equal(scene, SceneBuilders.Names[Application.loadedLevel]);
        if (adjust != null)
        {
            adjust(The.level);
        }
        EngineHost.Step();
        return The.level;
    }

    public static T Popup<T>() where T : IngamePopup
    {
        return IngamePopup.shown.Find(p => p is T) as T;
    }
}
