/*
 * Routes scene changes through static calls. Level, menu, map and editor loads first set shared
 * state in The (next level, game kind, progress), then hand a scene to PreloadScreen or to this
 * class's own async loader. Quit, replay and next-level actions branch on The.gameKind: editor
 * test plays return to the editor, server-level plays fetch another random level or fall back to
 * the campaign, and campaign plays go through popups. The loading flag keeps LoadScene from
 * starting a second load while one is pending.
 */
using UnityEngine;

public static class ScenesLogic
{
    /// <summary>
    /// Set while a LoadSceneCoroutine waits on its async load; cleared before activation, or at
    /// once when no operation could be started.
    /// </summary>
    private static bool loading;
    private static System.Action loadedCallback;

    /// <summary>
    /// Keeps the current gameKind and progress, so whatever mode is already active continues;
    /// Replay relies on this to rerun editor and server levels.
    /// </summary>
    public static void LoadLevel(LevelConfig levelToLoad)
    {
        The.nextLevel = levelToLoad;
        LoadGame();
    }

    /// <summary>
    /// Replaces The.progress with a default save, so the test play starts without the player's
    /// campaign progress.
    /// </summary>
    public static void LoadEditorLevel(LevelConfig levelToLoad)
    {
        The.nextLevel = levelToLoad;
        The.gameKind = GameKind.Editor;
        The.progress = Progress.CreateDefaultSave();
        LoadGame();
    }

    public static void LoadRandomServerLevel(LevelConfig levelToLoad)
    {
        The.nextLevel = levelToLoad;
        The.gameKind = GameKind.RandomServerLevel;
        The.progress = Progress.CreateDefaultSave();
        LoadGame();
    }

    /// <summary>
    /// Progress is nulled and online saves are reinitialised before the menu loads, dropping the
    /// default save that editor and server plays installed.
    /// </summary>
    public static void SetCampaignGameType()
    {
        The.gameKind = GameKind.Campaign;
        The.progress = null;
        OnlineSaves.Reinit();
        LoadMenu();
    }

    public static void LoadMenu()
    {
        PreloadScreen.Load((int)Scenes.Menu, null, MainMenuUi.SetProgress, Integration.instance);
    }

    private static void LoadGame()
    {
        PreloadScreen.Load(The.nextLevel.GetScene(), null, MainMenuUi.SetProgress, Integration.instance);
    }

    /// <summary>
    /// Unlike the other loads, the editor goes through this class's own LoadScene, so the loading
    /// guard applies here.
    /// </summary>
    public static void LoadEditor()
    {
        LoadScene((int)Scenes.Editor, MainMenuUi.SetProgress, Integration.instance);
    }

    public static void LoadMap()
    {
		PreloadScreen.Load((int)Scenes.WorldMap, null, MainMenuUi.SetProgress, Integration.instance);
    }

    public static void LoadScene(int scene, System.Action<float> setProgress, MonoBehaviour gameObject)
    {
        // Progress is reset to zero even when the request is refused below.
        setProgress(0f);
        // A request made while another load is pending is only logged, not queued.
        if (!ScenesLogic.loading)
        {
            gameObject.StartCoroutine(ScenesLogic.LoadSceneCoroutine(scene, setProgress));
        }
        else
        {
            Debug.LogError("Already loading level " + scene);
        }
    }

    public static void LoadScene(string sceneString, System.Action<float> setProgress, MonoBehaviour gameObject)
    {
        setProgress(0f);
        if (!ScenesLogic.loading)
        {
            gameObject.StartCoroutine(ScenesLogic.LoadSceneCoroutine(sceneString, setProgress));
        }
        else
        {
            Debug.LogError("Already loading level " + sceneString);
        }
    }

    private static System.Collections.IEnumerator LoadSceneCoroutine(int scene, System.Action<float> setProgress)
    {
        loading = true;
        bool streaming = false;
        AsyncOperation async = Application.LoadLevelAsync(scene);
        // If no operation comes back, the flag is cleared at once so later loads are not blocked
        // forever.
        if (async == null)
        {
            loading = false;
            yield break;
        }
        // With activation held back, Unity stops reporting progress at 0.9, so the loop below ends
        // there and the scene only switches in once activation is allowed.
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            float normalizedProgress = async.progress;
            if (streaming)
            {
                normalizedProgress = Mathf.Lerp(0.75f, 1f, normalizedProgress);
            }
            setProgress(normalizedProgress);
            yield return null;
        }
        // The flag clears before activation, so a new load may be requested while this scene is
        // still switching in.
        loading = false;
        async.allowSceneActivation = true;
        yield return async;
    }

    private static System.Collections.IEnumerator LoadSceneCoroutine(string scene, System.Action<float> setProgress)
    {
        loading = true;
        bool streaming = false;
        Debug.Log("Application.CanStreamedLevelBeLoaded(scene) = " + Application.CanStreamedLevelBeLoaded(scene));
        AsyncOperation async = Application.LoadLevelAsync(scene);
        if (async == null)
        {
            loading = false;
            yield break;
        }
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            float normalizedProgress = async.progress;
            if (streaming)
            {
                normalizedProgress = Mathf.Lerp(0.75f, 1f, normalizedProgress);
            }
            setProgress(normalizedProgress);
            yield return null;
        }
        loading = false;
        async.allowSceneActivation = true;
        yield return async;
    }

    public static void QuitGame()
    {
        // Editor plays go back to the editor, server-level plays drop back to the campaign menu,
        // and other plays return to the world map.
        switch (The.gameKind)
        {
            case GameKind.Editor:
                ScenesLogic.LoadEditor();
                break;
            case GameKind.RandomServerLevel:
                ScenesLogic.SetCampaignGameType();
                break;
            default:
                // From the menu scene quitting does nothing.
                if (Application.loadedLevel != (int)Scenes.Menu)
                {
                    LoadMap();
                }
                break;
        }
    }

    public static void LoadMapOrGame()
    {
        // Skips the map and starts the next unlocked level only when ProgressLogic allows skipping
        // and such a level exists; otherwise the campaign selection popup opens.
        LevelConfig nextLevel = ProgressLogic.GetNextUnlockedLevel();
        if (ProgressLogic.CanSkipMap() && nextLevel != null)
        {
            ScenesLogic.LoadLevel(nextLevel);
            return;
        }
        CampaignSelectionScreen.ShowPopup(false);
    }

    public static void Replay()
    {
        switch (The.gameKind)
        {
            case GameKind.Editor:
            case GameKind.RandomServerLevel:
                ScenesLogic.LoadLevel(The.nextLevel);
                break;
            default:
                // Campaign replays open the replay popup for the current level instead of loading
                // directly, and the rate and no-ads checks run alongside it.
                GuiBase.ShowReplayThisLevelPopup(CampaignLevelIndex.ConvertLevelConfig(The.level));
                ZenmerexHelper.CheckRate();
                ZenmerexHelper.CheckNoAds();
                break;
        }
    }

    public static void NextLevel()
    {
        switch (The.gameKind)
        {
            case GameKind.Editor:
                ScenesLogic.LoadEditor();
                break;
            case GameKind.RandomServerLevel:
                // Fetches another random level of the same checked or unchecked kind as the one
                // just played.
                ServerLevels.PlayRandomLevel(ServerLevels.currentLevelIsChecked);
                break;
            default:
                GuiBase.ShowReplayThisLevelPopup(CampaignLevelIndex.GetNextLevelConfig(The.level));
                ZenmerexHelper.CheckRate();
                ZenmerexHelper.CheckNoAds();
                break;
        }
    }

    public static void LoadUnCheckedLevelButton()
    {
        // Unchecked levels only load after the player confirms the warning popup.
        ConfirmPopup.ShowPopup(Localization.Get("CheckLevelWarning"), Localization.Get("CheckLevelWarningButton"), 
			delegate()
			{
            	ServerLevels.PlayRandomLevel(false);
			}
		, null);
    }

    public static void LoadCheckedLevelButton()
    {
        ServerLevels.PlayRandomLevel(true);
    }

    public static void LoadEditorButton()
    {
        ScenesLogic.LoadEditor();
    }

    public static void LoadNextUnlockedLevel()
    {
        // A completed game shows its popup; otherwise the replay popup opens on the highest
        // unlocked level and campaign.
        if (ProgressLogic.IsGameCompleted())
        {
            CompletedGamePopup.ShowPopup(null);
            return;
        }
        {
            CampaignLevelIndex level = ProgressLogic.GetMaxUnlockedLevelAndCampaign();
            GuiBase.ShowReplayThisLevelPopup(level);
            return;
        }
    }

    /// <summary>
    /// True when the editor scene is available to load.
    /// </summary>
    public static bool CanLoadEditor()
    {
        return Application.CanStreamedLevelBeLoaded((int)Scenes.Editor);
    }
}
