/*
 * Plays level 1 of the first campaign through TestGame's scripted commands and checks spell
 * boosters and special balls against the ball chain on path 0. Level starts play with level 2
 * marked completed, runs 3 s, and can set the path speed to zero so the balls hold still. Chain
 * walks the linked balls from pushBall through next, and Front, Near, Held and Button read from
 * it, from the loaded cannon ball and from the spell buttons. FireAt aims the mouse at a world
 * point and clicks. Until steps the engine until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoosterTests
{
    /// <summary>
    /// Level 1 with levels 1 and 2 won (every spell open), rolled in for 3 s; still stops the chain.
    /// </summary>
    private static LevelConfig Level(bool still = false)
    {
        // Completing level 2 is what opens every spell button; the last test shows Slow closed
        // while only level 1 is completed.
        LevelConfig level = TestGame.PlayLevel(1, l => ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 2, 0));
        TestGame.Do("run 3");
        if (still)
        {
            // Zero speed plus a second of running lets the chain come to rest, so positions read
            // afterwards stay valid as aim points.
            level.paths[0].defaultSpeed = 0f;
            TestGame.Do("run 1");
        }
        return level;
    }

    private static List<Ball> Chain()
    {
        var balls = new List<Ball>();
        // next runs toward the front, with pathDistance rising along the chain, so the last ball
        // gathered is the front one that Front reads.
        for (Ball b = The.level.paths[0].pushBall; b != null; b = b.next)
        {
            balls.Add(b);
        }
        return balls;
    }

    private static float Front()
    {
        return Chain().Last().pathDistance;
    }

    /// <summary>
    /// The chain ball nearest x; the level 1 chain runs along the top of the screen.
    /// </summary>
    private static Ball Near(float x)
    {
        // Sorts by horizontal distance only; of equally near balls, the first in chain order wins.
        return Chain().OrderBy(b => Mathf.Abs(b.position.x - x)).First();
    }

    private static Ball Held()
    {
        return The.level.cannon.shootEmitter.GetComponentInChildren<Ball>();
    }

    private static BoosterButton Button(SpellKind spell)
    {
        return BoosterButton.all.Find(b => b.spell == spell);
    }

    private static void FireAt(Vector2 p)
    {
        // The invariant culture keeps a dot as the decimal point in the command text whatever the
        // machine's locale.
        TestGame.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", p.x, p.y), "press 0", "release 0");
    }

    private static void Until(Func<bool> done)
    {
        // At most 600 frames; if the condition still fails, the assert below fails the test.
        for (int i = 0; i < 600 && !done(); i++)
        {
            EngineHost.Step();
        }
        Assert.True(done());
    }

    [Fact]
    public void BoosterButtonsRewindStopAndSlowTheChain()
    {
        Level();
        float before = Front();
        TestGame.Do("click Rewind", "run 2");
        // Rewind must pull the front back by more than 3 units within 2 s.
        Assert.True(Front() < before - 3f);
        TestGame.Do("run 2", "click Pause", "run 0.5");
        before = Front();
        TestGame.Do("run 2");
        // With Pause active the front must not move over 2 s, to 2 decimal places.
        Assert.Equal(before, Front(), 2);
        Assert.InRange(The.ui.progressBar.value, 0.4f, 0.6f);
        TestGame.Do("run 3", "click Slow", "run 1");
        before = Front();
        TestGame.Do("run 2");
        // The slowed speed is 0.75, as read in other tests, and 2 s at that speed cover 1.5, the
        // middle of this range.
        Assert.InRange(Front() - before, 1.2f, 1.8f);
        foreach (SpellKind spell in new[] { SpellKind.Rewind, SpellKind.Pause, SpellKind.Slow })
        {
            // Each spell starts at 3, so one use leaves 2 both saved and on its button.
            Assert.Equal(2, (int)The.progress.Boosters[spell]);
            Assert.Equal(2, Button(spell).count);
        }
    }

    [Fact]
    public void RainbowMatchesAnyColourAndASlowBallCastsSlow()
    {
        LevelConfig level = Level(true);
        // Looks for the first seed whose first Range(1, 6) draw, 1 to 5, equals the Rainbow value,
        // then seeds again so the next draw repeats it. The assert below checks that the spell
        // then gives a rainbow ball.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.seed = seed;
            if (UnityEngine.Random.Range(1, 6) == (int)BallSpecial.Rainbow)
            {
                UnityEngine.Random.seed = seed;
                break;
            }
        }
        TestGame.Do("click Random");
        Assert.Equal(ColorKind.Rainbow, Held().color);
        // A ball that differs from both neighbours: a plain ball beside it makes no match.
        Ball lone = Chain().First(b => b.position.x > 1f && b.prev.color != b.color && b.next.color != b.color);
        FireAt(lone.position);
        TestGame.Do("run 1");
        Assert.True(lone == null);
        Assert.True(The.gameLogic.score.GetValue() > 0);

        Ball pair = Chain().First(b => b.position.x < -3f && b.position.x > -12f && b.next.color == b.color);
        Held().color = pair.color;
        Held().SetSpecial(BallSpecial.Slow);
        // Aims between the two same-coloured balls so the shot lands next to both.
        FireAt((pair.position + pair.next.position) / 2f);
        TestGame.Do("run 1");
        Assert.True(pair == null);
        // With the default speed set back to 1.5, the path running at 0.75 a second later shows
        // that the Slow effect halved it.
        level.paths[0].defaultSpeed = 1.5f;
        TestGame.Do("run 1");
        Assert.Equal(0.75f, level.paths[0].speed, 2);
    }

    [Fact]
    public void BombAndCannonBallsTakeBallsOffThePath()
    {
        Level(true);
        Ball target = Near(4f);
        Ball bullet = Held();
        bullet.SetSpecial(BallSpecial.Cannon);
        int count = Chain().Count;
        FireAt(target.position);
        Until(() => bullet == null);
        Assert.DoesNotContain(target, Chain());
        Assert.True(Chain().Count < count);
        TestGame.Do("run 1");
        Assert.True(target == null);

        target = Near(-9f);
        // Balls within 2.5 of the blast must be removed and those 7.5 or more away kept; the band
        // between is not checked.
        List<Ball> near = Chain().Where(b => Mathf.Abs(b.position.x - target.position.x) <= 2.5f).ToList();
        List<Ball> far = Chain().Where(b => Mathf.Abs(b.position.x - target.position.x) >= 7.5f).ToList();
        bullet = Held();
        bullet.SetSpecial(BallSpecial.Bomb);
        FireAt(target.position);
        Until(() => bullet == null);
        Assert.All(near, b => Assert.True(b == null));
        Assert.All(far, b => Assert.Contains(b, Chain()));
    }

    [Fact]
    public void ColorSplashRecoloursWhenItsAnimationEventFires()
    {
        Level(true);
        Ball target = Near(0f);
        Vector2 at = target.position;
        ColorKind color = target.color;
        Ball far = Near(-9f);
        ColorKind farColor = far.color;
        Func<List<Ball>> around = () => Chain().Where(b => Vector2.Distance(b.position, at) <= 4f).ToList();
        // Precondition: some nearby ball differs, or the later check would pass without any
        // recolouring.
        Assert.Contains(around(), b => b.color != color);
        Ball bullet = Held();
        bullet.color = color;
        bullet.SetSpecial(BallSpecial.ColorSplash);
        FireAt(at);
        Until(() => bullet == null);
        // Right after the bullet is gone nothing is recoloured yet; the change waits for the
        // animation event.
        Assert.Contains(around(), b => b.color != color);
        TestGame.Do("run 0.5");
        Assert.All(around(), b => Assert.Equal(color, b.color));
        Assert.Equal(farColor, far.color);
    }

    [Fact]
    public void TemporaryRandomBoosterIsSpentBeforeTheSavedOnes()
    {
        LevelConfig level = Level();
        level.TemporaryBoosters = 1;
        TestGame.Do("click Random");
        // The temporary booster is used first, leaving the saved count at 3.
        Assert.Equal(0, level.TemporaryBoosters);
        Assert.Equal(3, (int)The.progress.Boosters[SpellKind.Random]);
        Assert.NotEqual(BallSpecial.None, Held().special);
        // Swap the special ball away, then cast on the plain one.
        TestGame.Do("press 1", "release 1", "click Random");
        Assert.Equal(2, (int)The.progress.Boosters[SpellKind.Random]);
        Assert.Equal(2, Button(SpellKind.Random).count);
    }

    [Fact]
    public void HigherPriorityBoosterReplacesTheActiveOneALowerOneWaits()
    {
        LevelConfig level = Level();
        ZumaPath path = level.paths[0];
        TestGame.Do("click Pause", "click Slow", "run 1");
        // Speed 0 means Pause took effect and Slow waits behind it.
        Assert.Equal(0f, path.speed);
        TestGame.Do("run 4.5");
        // After Pause ends, the waiting Slow takes over at half of 1.5.
        Assert.Equal(0.75f, path.speed, 2);
        TestGame.Do("click Rewind", "run 1");
        // Rewind, clicked while Slow runs, replaces it and drives the chain backwards.
        Assert.True(path.speed < 0f);
        TestGame.Do("run 3");
        Assert.Equal(1.5f, path.speed, 2);
    }

    [Fact]
    public void SpellsOpenWithTheHighestOpenLevelAndCloseWhenTheLevelIsLost()
    {
        LevelConfig level = TestGame.PlayLevel(1);
        // With no level completed, these clicks must spend nothing and leave the speed at 1.5.
        TestGame.Do("run 3", "click Rewind", "click Slow");
        Assert.Equal(3, (int)The.progress.Boosters[SpellKind.Rewind]);
        Assert.Equal(3, (int)The.progress.Boosters[SpellKind.Slow]);
        Assert.Equal(1.5f, level.paths[0].speed, 2);
        Assert.True(Button(SpellKind.Pause).interactable);

        ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 0);
        BoosterButton.UpdateAllBoosterButtons();
        Assert.True(Button(SpellKind.Rewind).interactable);
        Assert.False(Button(SpellKind.Slow).interactable);
        ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 2, 0);
        BoosterButton.UpdateAllBoosterButtons();
        Assert.True(Button(SpellKind.Slow).interactable);

        // Space is held until the cannon is disabled; after that Pause spends nothing and no
        // button stays interactable.
        TestGame.Do("hold Space");
        Until(() => !level.cannon.cannonEnabled);
        TestGame.Do("click Pause");
        Assert.Equal(3, (int)The.progress.Boosters[SpellKind.Pause]);
        Assert.DoesNotContain(BoosterButton.all, b => b.interactable);
    }
}
