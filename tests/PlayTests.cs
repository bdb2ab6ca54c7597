using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// A level played from its scene to its end, and the rules the play rests on.
/// </summary>
public class PlayTests
{
    private static void AimAndFire(Vector2 target)
    {
        TestGame.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", target.x, target.y), "press 0", "release 0");
    }

    private static CampaignProgress Saved()
    {
        return Progress.Deserialize(PlayerPrefs.GetString("progress")).campaignProgress[Campaign.FirstCampaign];
    }

    /// <summary>
    /// The last count balls of the chain, nearest the hole.
    /// </summary>
    private static List<Ball> FrontBalls(int count)
    {
        var all = new List<Ball>();
        for (Ball b = The.level.paths[0].pushBall; b != null; b = b.next)
        {
            if (!b.metaBall) all.Add(b);
        }
        return all.GetRange(all.Count - count, count);
    }

    private static long Scored(Action action)
    {
        long before = The.gameLogic.score.GetValue();
        action();
        return The.gameLogic.score.GetValue() - before;
    }

    private static void AssertNear(Vector2 expected, Vector3 actual)
    {
        Assert.True(Vector2.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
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
        Assert.Equal(score, Saved().levelProgress[1].MaxScores);
        Assert.Equal(2, (int)Saved().maxUnlockedLevelIndex);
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
        Assert.Equal(1, Saved().levelProgress[1].TimesFailed);

        TestGame.Do("click OK");
        Assert.NotNull(TestGame.Popup<LoseLevelPopup>());
        TestGame.Do("click OK", "run 1");
        Assert.Equal("WorldMap", SceneBuilders.Names[Application.loadedLevel]);
    }

    [Fact]
    public void MatchScoreRisesWithShootAndRollCombosAndAMissResetsTheShootCombo()
    {
        LevelConfig level = TestGame.PlayLevel(1);
        TestGame.Do("run 2");
        // 10 a ball; each shoot combo step above 1 adds 10%, each roll combo step above 1 adds
        // 100% of that; a shot's match breaks the roll combo.
        Assert.Equal(30, Scored(() => level.BallsMatch(FrontBalls(3), true)));
        Assert.Equal(33, Scored(() => level.BallsMatch(FrontBalls(3), true)));
        Assert.Equal(44, Scored(() => level.BallsMatch(FrontBalls(4), false)));
        Assert.Equal(66, Scored(() => level.BallsMatch(FrontBalls(3), false)));
        Assert.Equal(36, Scored(() => level.BallsMatch(FrontBalls(3), true)));
        Assert.Equal(0, level.RollCombo);

        // A shot straight down meets no ball and leaves the play area.
        AimAndFire(new Vector2(0f, -8f));
        TestGame.Do("run 1");
        Assert.Equal(0, level.ShootCombo);
        Assert.Equal(30, Scored(() => level.BallsMatch(FrontBalls(3), true)));
    }

    [Fact]
    public void FullEnergyBarFiresRewindAndKeepsTheRest()
    {
        LevelConfig level = TestGame.PlayLevel(1);
        TestGame.Do("run 2");
        // A full bar is 5000.
        level.AddEnergy(4900);
        Assert.Equal(0.98f, The.ui.energyBar.bar.value, 3);
        Assert.True(level.IsSpellAvailable(SpellKind.Rewind));
        level.AddEnergy(300);
        Assert.Equal(0.04f, The.ui.energyBar.bar.value, 3);
        Assert.False(level.IsSpellAvailable(SpellKind.Rewind));
        TestGame.Do("run 0.1");
        Assert.True(level.paths[0].suckingBack);
        level.AddEnergy(level.energyDebuff);
        Assert.Equal(0f, The.ui.energyBar.bar.value);
    }

    [Fact]
    public void FiredBallLandsOnTheSideOfTheHitBallItCameFrom()
    {
        // A still chain of alternating colours, so no shot can match.
        LevelConfig level = TestGame.PlayLevel(1, l =>
        {
            l.ballRepeatChance = 0;
            l.ballsToCreate = 6;
            l.ballsToRollIn = 6;
            l.paths[0].defaultSpeed = 0f;
        });
        TestGame.Do("run 2");

        // From the back of a ball: it lands before it (ball 3).
        Ball hit = FrontBalls(3)[0];
        Ball bullet = level.cannon.shootEmitter.GetComponentInChildren<Ball>();
        AimAndFire(hit.position + new Vector2(-0.5f, 0f));
        TestGame.Do("run 1");
        Assert.Same(bullet, hit.prev);

        // From the front of a ball: it lands behind it (ball 5, two balls further on).
        hit = FrontBalls(1)[0];
        bullet = level.cannon.shootEmitter.GetComponentInChildren<Ball>();
        AimAndFire(hit.position + new Vector2(0.4f, 0f));
        TestGame.Do("run 1");
        Assert.Same(bullet, hit.next);
    }

    [Fact]
    public void ArcadeCannonSitsOnItsEdgeSlidesAlongItAndMovesToAnotherEdge()
    {
        LevelConfig level = TestGame.PlayLevel(LevelDefinitions.ArcadeLevel);
        Transform cannon = level.cannon.transform;
        TestGame.Do("run 1");
        AssertNear(new Vector2(0f, -9f), cannon.position);
        AssertNear(Vector2.up, cannon.right);

        TestGame.Do("mouse 5 -7", "press 0", "run 0.3", "release 0");
        AssertNear(new Vector2(5f, -9f), cannon.position);

        TestGame.Do("mouse -13 2", "press 0", "release 0");
        Assert.Equal(ArcadeZone.Left, level.ArcadeZone);
        AssertNear(new Vector2(-15f, 2f), cannon.position);
        AssertNear(Vector2.right, cannon.right);

        // A tap on the cannon's own edge swaps its balls instead of firing.
        Ball current = level.cannon.shootEmitter.GetComponentInChildren<Ball>();
        Ball next = level.cannon.nextBall.GetComponentInChildren<Ball>();
        TestGame.Do("press 0", "release 0");
        Assert.Same(next, level.cannon.shootEmitter.GetComponentInChildren<Ball>());
        Assert.Same(current, level.cannon.nextBall.GetComponentInChildren<Ball>());
    }
}
