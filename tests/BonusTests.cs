/*
 * Exercises the bonus system through static game state. Daily reads the "chainedBonus" entry,
 * DaysPass moves its lastUsed back and stores the holder again, and Rubies reads the ruby balance.
 * Each test starts or sets up the game and then triggers grants in one of three ways: loading the
 * menu, GameHost.Start, or calling BonusSetup directly. It then checks ruby totals, the scheduled
 * notification, the order of popups, or a serialization round trip. Static lists such as
 * Notifications.scheduled and Friends.currentGifts carry over between tests, so the tests that
 * read them clear them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BonusTests
{
    private static BonusHistory Daily()
    {
        return BonusSetup.GetBonusHistory().GetHistory("chainedBonus");
    }

    /// <summary>
    /// Moves the daily bonus's last use that many days back, as if that much time had passed.
    /// </summary>
    private static void DaysPass(int days, DateTime? lastUsed = null)
    {
        BonusHistoryHolder holder = BonusSetup.GetBonusHistory();
        BonusHistory history = holder.GetHistory("chainedBonus");
        // With a date given, days is ignored and lastUsed takes that exact value; otherwise it
        // moves days back from the stored value, so DaysPass(1) makes the last use yesterday.
        history.lastUsed = lastUsed ?? history.lastUsed.AddDays(-days);
        // The changed holder is stored back through BonusSetup, and the grants that follow are
        // expected to see the moved date.
        BonusSetup.SetHistoryInPrefs(holder);
    }

    private static int Rubies()
    {
        return Wealth.Get(WealthType.RUBIES);
    }

    [Fact]
    public void MenuGrantsRegistrationOnceAndTheDailyBonusOnceADay()
    {
        // Emptied first because the list is static, so the asserts below count only what this
        // start schedules.
        Notifications.scheduled.Clear();
        TestGame.Start();
        // Registration (10) and day 1 of the daily bonus (5).
        Assert.Equal(15, Rubies());
        Assert.Single(Notifications.scheduled);
        TimeSpan until = Notifications.scheduled[0].when - DateTime.UtcNow;
        // The one notification is expected about a day out; the 0.1 h margin, six minutes, covers
        // the time spent since it was scheduled.
        Assert.InRange(until.TotalHours, 23.9, 24.0);

        TestGame.Do("call ScenesLogic.LoadMenu", "run 1");
        Assert.Equal(15, Rubies());

        DaysPass(1);
        TestGame.Do("call ScenesLogic.LoadMenu", "run 1");
        // Day 2 of the streak (10), no second registration bonus.
        Assert.Equal(25, Rubies());
        Assert.Equal(2, Daily().chainedUse);
        // Still exactly one after the second day's grant, so that grant must not add a second
        // entry.
        Assert.Single(Notifications.scheduled);
    }

    [Fact]
    public void PremiumBonusPopupClosesIntoTheNextPendingItem()
    {
        TestGame.Setup();
        Wealth.Add(WealthType.PREMIUM_ACCOUNT, 1, TransactionType.PurchasePremium);
        Friends.currentGifts.Add(new Gift { type = GiftType.LIFE, fromName = "Ann" });
        try
        {
            GameHost.Start();
            Assert.Single(IngamePopup.shown);
            Assert.IsType<BonusPopupRuby>(IngamePopup.shown[0]);
            // 100 more than the 15 that a plain TestGame.Start gives in the first test.
            Assert.Equal(115, Rubies());

            TestGame.Do("click Collect");
            Assert.Single(IngamePopup.shown);
            Assert.Equal("Ann sent you a life.", IngamePopup.shown[0].text);
            TestGame.Do("click Accept");
            Assert.Empty(IngamePopup.shown);

            // A bonus of another reward is shown once and then leaves the list.
            Auth.loginData.bonuses.Add(new BonusResponse(BonusSetup.GetBonus(BonusKind.RegistrationBonus), new Reward(RewardType.STARS, 3)));
            GlobalLogic.ShowGiftsAndBonusesPopup();
            Assert.IsType<BonusPopupStars>(Assert.Single(IngamePopup.shown));
            TestGame.Do("click Collect");
            Assert.Empty(IngamePopup.shown);

            // Once a start: the menu loading again pays no second premium bonus.
            TestGame.Do("call ScenesLogic.LoadMenu", "run 1");
            Assert.Equal("Menu", SceneBuilders.Names[Application.loadedLevel]);
            Assert.Equal(115, Rubies());
            Assert.Empty(IngamePopup.shown);

            // Never during a level.
            TestGame.Do("call ScenesLogic.LoadNextUnlockedLevel", "click Play", "run 1");
            Assert.NotNull(The.gameLogic);
            Friends.currentGifts.Add(new Gift { type = GiftType.LIFE, fromName = "Bob" });
            GlobalLogic.ShowGiftsAndBonusesPopup();
            Assert.Empty(IngamePopup.shown);
        }
        finally
        {
            // The list is static, and Bob's gift would otherwise still be pending in later tests.
            Friends.currentGifts.Clear();
        }
    }

    [Fact]
    public void DailyStreakCountsUtcDaysWrapsAfterTheLastDayAndRestartsAfterAGap()
    {
        TestGame.Setup();
        var gained = new List<int>();
        Action grant = () =>
        {
            int before = Rubies();
            BonusSetup.GrantChainedBonusIfAvailable();
            gained.Add(Rubies() - before);
        };
        grant();
        grant();
        for (int day = 2; day <= 9; day++)
        {
            DaysPass(1);
            grant();
        }
        DaysPass(2);
        grant();
        // The first grant pays 5 and the same-day retry 0. Days 2 to 7 pay 10, 15, 20, 25, 30 and
        // 50, and days 8 and 9 wrap to 5 and 10. The two-day gap then restarts the streak at 5.
        Assert.Equal(new[] { 5, 0, 10, 15, 20, 25, 30, 50, 5, 10, 5 }, gained);
        Assert.Equal(1, Daily().chainedUse);

        // Days are UTC dates, not 24-hour spans.
        DaysPass(0, DateTime.UtcNow.Date);
        Assert.False(BonusSetup.IsBonusAvailable(BonusKind.ChainedBonus, BonusSetup.GetBonusHistory()));
        // One second before midnight is yesterday's date, so the grant pays 10, the second step
        // after the restart, though far less than a day may have passed.
        DaysPass(0, DateTime.UtcNow.Date.AddSeconds(-1));
        grant();
        Assert.Equal(10, gained[gained.Count - 1]);
    }

    [Fact]
    public void HistoryHolderSurvivesSerialization()
    {
        var holder = new BonusHistoryHolder();
        // The 1234567 extra ticks put a sub-millisecond fraction into the time, so the equality
        // below needs the round trip to keep full tick precision.
        var when = new DateTime(2024, 2, 29, 23, 59, 58, DateTimeKind.Utc).AddTicks(1234567);
        holder.AddHistory("chainedBonus", new BonusHistory(when, -1));
        holder.AddHistory("registrationBonus", new BonusHistory(when, 1) { oneTimeAllowed = false });

        BonusHistoryHolder back = BonusHistoryHolder.Deserialize(holder.Serialize());
        BonusHistory daily = back.GetHistory("chainedBonus");
        Assert.Equal(when, daily.lastUsed);
        Assert.Equal(-1, daily.chainedUse);
        // Not set for this entry, so the round trip is expected to keep the default of true.
        Assert.True(daily.oneTimeAllowed);
        Assert.False(back.GetHistory("registrationBonus").oneTimeAllowed);
        // Empty input is expected to give a holder with no entries rather than null or an
        // exception.
        Assert.Null(BonusHistoryHolder.Deserialize(string.Empty).GetHistory("chainedBonus"));
    }

    [Fact]
    public void WinShareObjectTellsTheLevelStarsAndPicture()
    {
        TestGame.Start();
        The.level = CampaignConfig.GetCampaign(Campaign.FirstCampaign).GetLevelByIndex(2);
        ShareObject share = GlobalLogic.GetShareObjectWin(3, DifficultyLevel.Hard);
        Assert.Equal(ShareActionTypes.Win, share.action);
        Assert.Equal("Share/Win/FirstCampaign_3.png", share.imagePath);
        Assert.Equal("2", share.parameters["levelNumber"]);
        Assert.Equal("Hard", share.parameters["difficultyLevel"]);
        // Stars are written as one asterisk each, so 3 gives "***".
        Assert.Equal("***", share.parameters["starCount"]);
        Assert.Equal("Player", share.parameters["username"]);
        Assert.Equal(2, share.CurrentLevelIndex);
    }
}
