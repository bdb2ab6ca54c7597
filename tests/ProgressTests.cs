/*
 * Plays through whole scenes to check what progress the player keeps and where the scene loader
 * sends them. A won level survives a restart from the same prefs file. The loader moves between
 * the map, levels and confirm popups. Pauses nest and freeze time only inside a running level.
 * Repeated fails ease a level in steps. Requirement objects combine with And and Or, and level
 * indices map to scene names. RunUntil and RunToScene step frames until a condition holds, giving
 * up after 3000 frames, and Newest returns the most recently shown popup.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    private static string Scene()
    {
        // Maps the loaded scene index to its name.
        return SceneBuilders.Names[Application.loadedLevel];
    }

    private static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            EngineHost.Step();
        }
        // Checked again so that hitting the frame limit fails the test rather than letting it
        // carry on.
        Assert.True(done());
    }

    private static void RunToScene(string scene)
    {
        RunUntil(() => Scene() == scene);
    }

    private static LevelConfig Level(int index)
    {
        return CampaignConfig.GetCampaign(Campaign.FirstCampaign).GetLevelByIndex(index);
    }

    private static IngamePopup Newest()
    {
        return IngamePopup.shown[IngamePopup.shown.Count - 1];
    }

    [Fact]
    public void WonLevelIsKeptAfterARestart()
    {
        // A new temporary file per run, so the prefs start empty and are not shared with any other
        // run.
        string prefs = Path.Combine(Path.GetTempPath(), "progress-" + Guid.NewGuid().ToString("N") + ".json");
        try
        {
            TestGame.Start(prefs);
            // On a fresh start only level 1 is unlocked.
            Assert.Equal(1, ProgressLogic.GetMaxUnlockedLevelAndCampaign().levelIndex);
            int rubies = Wealth.Get(WealthType.RUBIES);
            // Requests the next unlocked level and confirms the popup with Play.
            TestGame.Do("call ScenesLogic.LoadNextUnlockedLevel", "click Play");
            RunToScene("Level01");
            TestGame.Do("run 2", "key F11");
            RunUntil(() => TestGame.Popup<WinLevelPopup>() != null);
            int score = (int)GameLogic.GetCurrentScore();
            // A first win pays the every-win and the once rubies of level 1 (1 + 5).
            Assert.Equal(rubies + 6, Wealth.Get(WealthType.RUBIES));

            // Starting again from the same file shows the progress was saved: level 2 is unlocked,
            // and level 1's best score, stars and the rubies are all kept.
            TestGame.Start(prefs);
            Assert.Equal(2, ProgressLogic.GetMaxUnlockedLevelAndCampaign().levelIndex);
            Assert.Equal(score, ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 1).MaxScores);
            Assert.Equal(Level(1).GetStars(score), ProgressLogic.GetStars(Level(1)));
            Assert.Equal(rubies + 6, Wealth.Get(WealthType.RUBIES));
        }
        finally
        {
            // Stops using the file before it is deleted.
            PlayerPrefs.UseFile(null);
            File.Delete(prefs);
        }
    }

    [Fact]
    public void ScenesFlowBetweenMapLevelsAndPopups()
    {
        TestGame.Start();
        // A new player goes straight to the first level.
        TestGame.Do("call ScenesLogic.LoadMapOrGame");
        RunToScene("Level01");
        TestGame.Do("run 1", "key F11");
        RunUntil(() => TestGame.Popup<WinLevelPopup>() != null);

        TestGame.Do("click Replay");
        // Replay opens a confirm popup for the same level instead of loading it straight away.
        Assert.Equal("Play level 1?", Newest().text);
        TestGame.Do("click Close", "call ScenesLogic.NextLevel");
        Assert.Equal("Play level 2?", Newest().text);
        TestGame.Do("click Play");
        RunToScene("Level02");

        TestGame.Do("call ScenesLogic.QuitGame");
        RunToScene("WorldMap");
        // From the map, the next unlocked level is still 2 and is offered through a popup; closing
        // it and calling LoadMapOrGame goes straight to level 2.
        TestGame.Do("call ScenesLogic.LoadNextUnlockedLevel");
        Assert.Equal("Play level 2?", Newest().text);
        TestGame.Do("click Close", "call ScenesLogic.LoadMapOrGame");
        RunToScene("Level02");

        // Levels 2 and 3 are marked won with 500 points, after which asking for the next level
        // shows the completed-game popup.
        ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 2, 500);
        ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 3, 500);
        TestGame.Do("call ScenesLogic.LoadNextUnlockedLevel");
        Assert.IsType<CompletedGamePopup>(Newest());
        // With nothing left to play the map cannot be skipped: the campaigns are offered.
        TestGame.Do("click Close", "call ScenesLogic.LoadMapOrGame", "click First campaign");
        RunToScene("WorldMap");
    }

    [Fact]
    public void PausesNestAndStopTimeOnlyInAPlayingLevel()
    {
        TestGame.Start();
        // Outside a level, pausing is counted but the time scale stays 1.
        GlobalLogic.Pause();
        Assert.True(GlobalLogic.IsPaused());
        Assert.Equal(1f, Time.timeScale);
        GlobalLogic.Unpause();
        Assert.False(GlobalLogic.IsPaused());

        TestGame.Do("call ScenesLogic.LoadNextUnlockedLevel", "click Play");
        RunToScene("Level01");
        TestGame.Do("run 2");
        // Two pauses need two unpauses: after only one the game is still paused, with the time
        // scale at 0.
        GlobalLogic.Pause();
        GlobalLogic.Pause();
        GlobalLogic.Unpause();
        Assert.True(GlobalLogic.IsPaused());
        Assert.Equal(0f, Time.timeScale);
        GlobalLogic.Unpause();
        Assert.Equal(1f, Time.timeScale);

        TestGame.Do("key Escape");
        Assert.IsType<LevelPausePopup>(Newest());
        // While the pause popup is open, two seconds of frames must change neither the game time
        // nor the chain position.
        float time = Time.time;
        float distance = The.level.paths[0].pushBall.pathDistance;
        TestGame.Do("run 2");
        Assert.Equal(time, Time.time);
        Assert.Equal(distance, The.level.paths[0].pushBall.pathDistance);
        TestGame.Do("click Resume", "run 1");
        Assert.False(GlobalLogic.IsPaused());
        // After Resume, one second of frames must advance game time by more than 0.9.
        Assert.True(Time.time > time + 0.9f);
    }

    [Fact]
    public void FailsEaseALevelInStepsOfTheCampaignsCurves()
    {
        TestGame.Start();
        The.level = Level(1);
        var balls = new int[13];
        var limits = new int[13];
        for (int fails = 0; fails <= 12; fails++)
        {
            // Each pass records the eased ball count and limit for the current number of fails,
            // then adds one fail.
            balls[fails] = GameLogic.ApplyHandicap(The.level, HandicapType.BallsNumber, 100);
            limits[fails] = GlobalLogic.GetLimitUsingDynamicDifficulty(The.level, 50);
            GlobalLogic.UpdateTimesFailed();
        }
        // Every 3 fails ease by a step (-10% balls, +10% limit), at most 3 steps.
        Assert.Equal(new[] { 100, 100, 100, 90, 90, 90, 80, 80, 80, 70, 70, 70, 70 }, balls);
        Assert.Equal(new[] { 50, 50, 50, 55, 55, 55, 60, 60, 60, 65, 65, 65, 65 }, limits);

        // The level then starts with fewer, slower balls.
        TestGame.Do("call ScenesLogic.LoadNextUnlockedLevel", "click Play");
        RunToScene("Level01");
        TestGame.Do("run 0.1");
        // After 13 fails the three-step cap applies, so the level's 35 balls become 24 (35 × 0.7,
        // truncated) and the speed of 1.5 becomes 1.05.
        Assert.Equal((int)(35 * 0.7f), The.level.ballsToCreate);
        Assert.Equal(1.5f * 0.7f, The.level.paths[0].defaultSpeed, 3);

        // Only campaign levels ease.
        The.gameKind = GameKind.Editor;
        Assert.Equal(100, GameLogic.ApplyHandicap(The.level, HandicapType.BallsNumber, 100));
        Assert.Equal(50, GlobalLogic.GetLimitUsingDynamicDifficulty(The.level, 50));
        The.gameKind = GameKind.Campaign;
    }

    [Fact]
    public void CampaignRequirementsCombine()
    {
        TestGame.Setup();
        var ruby = new LevelRequirementsRuby(10);
        var friends = new LevelRequirementsFriends(1);
        var vip = new LevelRequirementsVip();
        // An empty And fits, an empty Or does not, and a requirement of zero friends fits.
        Assert.True(new LevelRequirementsAnd().Fits(Campaign.FirstCampaign));
        Assert.False(new LevelRequirementsOr().Fits(Campaign.FirstCampaign));
        Assert.True(new LevelRequirementsFriends(0).Fits(Campaign.FirstCampaign));

        var any = new LevelRequirementsOr { friends, ruby };
        var all = new LevelRequirementsAnd { vip, ruby };
        // The friends requirement stays unmet for the whole test, so the Or fits only once the 10
        // rubies are added.
        Assert.False(any.Fits(Campaign.FirstCampaign));
        Wealth.Add(WealthType.RUBIES, 10, TransactionType.Cheats);
        Assert.True(any.Fits(Campaign.FirstCampaign));
        Assert.False(new LevelRequirementsAnd { friends, ruby }.Fits(Campaign.FirstCampaign));
        Assert.False(all.Fits(Campaign.FirstCampaign));
        // A premium account meets the vip requirement, completing the And.
        Wealth.Add(WealthType.PREMIUM_ACCOUNT, 1, TransactionType.PurchasePremium);
        Assert.True(all.Fits(Campaign.FirstCampaign));
        // The Or reports the amounts its parts ask for: 10 rubies and 1 friend.
        Assert.Equal(10, any.GetRuby());
        Assert.Equal(1, any.GetFriends());

        // A campaign whose requirement is not met is not open.
        CampaignConfig campaign = CampaignConfig.GetCampaign(Campaign.FirstCampaign);
        LevelRequirements kept = campaign.levelRequirements;
        try
        {
            // 11 rubies are required and 10 are held, so the campaign stays closed until one more
            // ruby is added.
            campaign.levelRequirements = new LevelRequirementsRuby(11);
            Assert.False(ProgressLogic.IsCampaignOpen(campaign));
            Wealth.Add(WealthType.RUBIES, 1, TransactionType.Cheats);
            Assert.True(ProgressLogic.IsCampaignOpen(campaign));
        }
        finally
        {
            campaign.levelRequirements = kept;
        }
    }

    [Fact]
    public void LevelNumbersAndScenes()
    {
        TestGame.Setup();
        var go = new GameObject("level");
        go.SetActive(false);
        LevelConfig level = go.AddComponent<LevelConfig>();
        level.Campaign = Campaign.FirstCampaign;
        level.Index = 7;
        Assert.Equal(7, CampaignLevelIndex.GetLevelNumber(level));
        Assert.Equal(3, CampaignLevelIndex.GetLevelNumber(Campaign.FirstCampaign, 3));
        // Scene names run from Level01 to Level25 and then repeat with a suffix: index 26 is
        // Level01_2, 50 is Level25_2 and 51 is Level01_3.
        Assert.Equal("Level07", level.GetScene());
        level.Index = 25;
        Assert.Equal("Level25", level.GetScene());
        level.Index = 26;
        Assert.Equal("Level01_2", level.GetScene());
        level.Index = 50;
        Assert.Equal("Level25_2", level.GetScene());
        level.Index = 51;
        Assert.Equal("Level01_3", level.GetScene());
    }
}
