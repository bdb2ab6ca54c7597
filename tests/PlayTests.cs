using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// Issue 3: a level played from its scene to its end, and the rules the play rests on.
/// </summary>
public class PlayTests
{
    private readonly ITestOutputHelper log;
    public PlayTests(ITestOutputHelper log) { this.log = log; }

    private static string Chain()
    {
        var s = new List<string>();
        for (Ball b = The.level.paths[0].pushBall; b != null; b = b.next)
            s.Add(b.name + ":" + b.color + "@" + b.pathDistance.ToString("0.0") + (Vector2)b.position + (b.isActive ? "" : "(off)"));
        return string.Join(" ", s);
    }

    private static void AimAndFire(Vector2 target)
    {
        TestGame.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", target.x, target.y), "press 0", "release 0");
    }

    private static LevelProgress SavedProgress(int index)
    {
        Progress saved = Progress.Deserialize(PlayerPrefs.GetString("progress"));
        return saved.campaignProgress[Campaign.FirstCampaign].levelProgress[index];
    }

    [Fact]
    public void OneShotClearingTheChainWinsTheLevelAndSavesProgress()
    {
        // Four balls of one colour: the cannon can only hold that colour, so one shot clears them.
        LevelConfig level = TestGame.PlayLevel(1, l =>
        {
            l.ballRepeatChance = 100;
            l.maxBallRepeatCount = 100;
            l.ballsToCreate = 4;
            l.ballsToRollIn = 4;
        });
        TestGame.Do("run 2");
        AimAndFire(level.paths[0].pushBall.next.next.position);
        TestGame.Do("run 5");

        WinLevelPopup popup = TestGame.Popup<WinLevelPopup>();
        Assert.NotNull(popup);
        Assert.Equal(new[] { "Replay", "Next", "Close" }, popup.buttons);
        int score = (int)The.gameLogic.score.GetValue();
        Assert.True(score > 50, "the match and the win sparks score");
        Assert.Equal(score, SavedProgress(1).MaxScores);
        Progress saved = Progress.Deserialize(PlayerPrefs.GetString("progress"));
        Assert.Equal(2, (int)saved.campaignProgress[Campaign.FirstCampaign].maxUnlockedLevelIndex);
    }

    [Fact]
    public void ChainReachingTheHoleCostsALifeAndTheLosePopupLeavesToTheMap()
    {
        LevelConfig level = TestGame.PlayLevel(1, l =>
        {
            l.ballsToCreate = 5;
            l.ballsToRollIn = 5;
            l.paths[0].defaultSpeed = 20f;
        });
        int lives = Wealth.Get(WealthType.LIVES);
        TestGame.Do("run 8");

        Assert.False(level.cannon.cannonEnabled);
        Assert.NotNull(TestGame.Popup<LiveLostPopup>());
        Assert.Null(TestGame.Popup<LoseLevelPopup>());
        Assert.Equal(lives - 1, Wealth.Get(WealthType.LIVES));
        Assert.Equal(1, SavedProgress(1).TimesFailed);

        TestGame.Do("click OK");
        Assert.NotNull(TestGame.Popup<LoseLevelPopup>());
        TestGame.Do("click OK", "run 1");
        Assert.Equal("WorldMap", SceneBuilders.Names[Application.loadedLevel]);
        log.WriteLine(TestGame.Output.ToString());
    }
}
