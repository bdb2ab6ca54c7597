/*
 * Drives a running level through scripted key presses and checks what each developer key does.
 * With GlobalSetup.cheats on, Space speeds the chain, Alpha1 starts a rewind, F11 wins the level,
 * and the keypad and shift keys change Time.timeScale. Ctrl, shift and alt together with F2 turn
 * on developer mode. Each test changes static settings (cheats, developer, showLog, the default
 * time scale, the partner config) and puts them back in a finally block, so a failed assert cannot
 * leave them changed for later tests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The developer keys, pressed through the engine stand-in's Input in a running level.
/// </summary>
public class CheatTests
{
    /// <summary>
    /// Follows the next links from the first path's push ball to the last ball in the chain and
    /// returns that ball's path distance, so the difference between two calls is how far the chain
    /// moved in between.
    /// </summary>
    private static float FrontDistance(LevelConfig level)
    {
        Ball ball = level.paths[0].pushBall;
        while (ball.next != null)
        {
            ball = ball.next;
        }
        return ball.pathDistance;
    }

    /// <summary>
    /// Sends one batch of identical key presses; Press("KeypadMinus", 15) issues fifteen "key
    /// KeypadMinus" commands.
    /// </summary>
    private static void Press(string key, int times)
    {
        TestGame.Do(Enumerable.Repeat("key " + key, times).ToArray());
    }

    [Fact]
    public void LevelKeysSpeedTheChainStartARewindAndWinTheLevel()
    {
        LevelConfig level = TestGame.PlayLevel(1);
        GlobalSetup.cheats = true;
        try
        {
            // Three seconds of play come before the baseline, and both samples cover half a second
            // so their distances compare directly.
            TestGame.Do("run 3");
            float start = FrontDistance(level);
            TestGame.Do("run 0.5");
            float normal = FrontDistance(level) - start;
            start = FrontDistance(level);
            TestGame.Do("hold Space", "run 0.5", "let Space");
            float fast = FrontDistance(level) - start;
            // While Space is held the chain must go more than six times as far as it does normally
            // in the same time; if the normal distance is 1, the fast one must exceed 6.
            Assert.True(fast > 6f * normal, "Space speeds the chain: " + normal + " then " + fast);

            Assert.False(level.paths[0].suckingBack);
            TestGame.Do("key Alpha1");
            Assert.True(level.paths[0].suckingBack);

            // Four seconds of frames after F11 give the win popup time to appear and the
            // completion time to be recorded.
            TestGame.Do("key F11", "run 4");
            Assert.NotNull(TestGame.Popup<WinLevelPopup>());
            Assert.True(ProgressLogic.IsLevelCompleted(level));
        }
        finally
        {
            // Reset here because cheats is static and would stay on for other tests.
            GlobalSetup.cheats = false;
        }
    }

    [Fact]
    public void GlobalKeysTurnOnDeveloperModeAndScaleTime()
    {
        // Swapped for a config with multiplayer disabled so the test can see developer mode turn
        // it back on; the old config is restored at the end.
        PartnerConfig partner = PartnerSetup.currentPartnerConfig;
        PartnerSetup.currentPartnerConfig = new PartnerConfig { multiplayerDisabled = true };
        // Kept so it can be restored in case the time-scale keys change it.
        float defaultScale = GlobalSetup.defaultTimeScale;
        TestGame.PlayLevel(1);
        try
        {
            // Developer mode needs exactly ctrl, shift and alt with F2, cheats or not.
            TestGame.Do("hold LeftControl", "hold LeftShift", "key F2");
            // Without alt held, F2 does nothing.
            Assert.False(GlobalSetup.developer);
            TestGame.Do("hold LeftAlt", "key F2", "let LeftAlt", "let LeftShift", "let LeftControl");
            // Turning on developer mode also turns on profiles and clears multiplayerDisabled in
            // the current partner config.
            Assert.True(GlobalSetup.developer);
            Assert.True(PartnerSetup.currentPartnerConfig.profilesEnabled);
            Assert.False(PartnerSetup.currentPartnerConfig.multiplayerDisabled);

            GlobalSetup.cheats = true;
            TestGame.Do("key KeypadPlus");
            // From a scale of 1, one plus press gives 1.5 and one minus press returns to 1.
            Assert.Equal(1.5f, Time.timeScale);
            TestGame.Do("key KeypadMinus");
            Assert.Equal(1f, Time.timeScale);

            TestGame.Do("hold LeftShift", "run 0.5");
            // Holding shift gives 0.1 for as long as it is held, and releasing it brings back 1.
            Assert.Equal(0.1f, Time.timeScale);
            TestGame.Do("let LeftShift");
            Assert.Equal(1f, Time.timeScale);

            Press("KeypadMinus", 15);
            // Fifteen minus presses from 1 end exactly at 0.01, and twenty-five plus presses from
            // there end at 99, so the keys hold the scale inside those bounds.
            Assert.Equal(0.01f, Time.timeScale);
            Press("KeypadPlus", 25);
            Assert.Equal(99f, Time.timeScale);
        }
        finally
        {
            GlobalSetup.cheats = false;
            GlobalSetup.developer = false;
            GlobalSetup.showLog = false;
            GlobalSetup.defaultTimeScale = defaultScale;
            PartnerSetup.currentPartnerConfig = partner;
        }
    }
}
