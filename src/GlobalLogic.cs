/*
 * Static game-wide logic: the chain of login bonus, gift and mass-gift popups, share data for a
 * won level, developer cheat keys, a nested pause counter that drives time scale and the pause
 * hooks of GameLogic, WorldMapLogic and MainMenuLogic, booster counts split between saved progress
 * and a session-only table, mission ruby rewards and fail-based dynamic difficulty. Booster reads
 * and writes pass through GetBoosterCount, which creates missing entries first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GlobalLogic
{
    private static bool isPaused = false;
    /// <summary>
    /// Counts Pause calls not yet matched by Unpause; isPaused mirrors whether that nesting is
    /// active.
    /// </summary>
    private static int pauseCount = 0;

    /// <summary>
    /// Session-only booster counts added on top of saved progress; AddTempBooster changes them
    /// without saving, and AddBoosterCount spends them before the saved count.
    /// </summary>
    private static DictionaryFixed<SpellKind, int> TempBoosters = new DictionaryFixed<SpellKind, int>();

    /// <summary>
    /// Set once the mass-gift prompt has been shown, so it is offered at most once while the flag
    /// stays set.
    /// </summary>
    internal static bool shownMassGiftRequest;

    /// <summary>
    /// Shows at most one pending item per call, in priority order: the first login bonus, else the
    /// first incoming gift, else the one-time mass-gift prompt; nothing is shown while a game is
    /// running.
    /// </summary>
    public static void ShowGiftsAndBonusesPopup()
    {
        // With authentication enabled it waits until a user is signed in; with it disabled it goes
        // on even without currentAuth.
        if (Auth.currentAuth == null && Auth.IsAuthEnabled())
        {
            Debug.Log("ShowGiftsAndBonusesPopup not ready - currentAuth =null");
            return;
        }
        
        
		// Handed to each popup; running it re-enters this method, which finds the next item
		// because the one just shown has already left its list.
		Action recheckGiftsAndBonuses = () =>
		{
		    Debug.Log("Showing gift popup again");
		    ShowGiftsAndBonusesPopup();
		};

		if (The.gameLogic == null) {

            if (Auth.loginData == null)
            {
                Debug.LogError("NULL Auth.loginData!!");
            }

            if (Auth.loginData != null && Auth.loginData.bonuses.Count > 0)
            {
                Debug.Log("Found bonuses:");
                Debug.Log(Auth.loginData.bonuses.Count);
                foreach (BonusResponse pendingBonus in Auth.loginData.bonuses)
                {
                    Debug.Log("Bonus: " + pendingBonus);
                }
                BonusResponse bonusResponse = Auth.loginData.bonuses[0];
                switch (bonusResponse.bonusType)
                {
                    case BonusType.ONE_TIME:
                    case BonusType.REFERRAL:
                    case BonusType.PER_DAY:
                    case BonusType.VIP:
                        ShowPopupAndApplyBonus(recheckGiftsAndBonuses, bonusResponse);
                        break;
                    case BonusType.PER_DAY_CHAINED:
                        
                        DailyBonusPopup.ShowPopup(bonusResponse,
                                                  () =>
                                                  {
                                                      OnCollectBonusResponse(bonusResponse);
                                                      recheckGiftsAndBonuses();
                                                  }
                                              );
                        // Removed as soon as the popup is opened, so a recheck cannot show it
                        // twice; the later Remove in OnCollectBonusResponse finds nothing, which
                        // List.Remove handles by returning false.
                        Auth.loginData.bonuses.Remove(bonusResponse);

                        break;

                }


            } else if (Friends.currentGifts.Count > 0)
            {
                var gift = Friends.currentGifts[0];
                GuiBase.GiftResponsePopups(gift, Friends.currentGifts, recheckGiftsAndBonuses);
                // Dropping the shown gift lets the recheck move on to the next gift in the queue.
                Friends.currentGifts.RemoveAt(0);
            } else if (Auth.CanGiftsBeSentNow() && !shownMassGiftRequest) {
                // The flag is set before showing, so the recheck fired from this popup falls
                // through to nothing instead of reopening it.
                shownMassGiftRequest = true;
                SendMassGiftPopup.ShowPopup(null, recheckGiftsAndBonuses);
            }
        }

    }


    /// <summary>
    /// Always returns true, so OnCollectBonusResponse removes the bonus once it is handled.
    /// </summary>
    private static bool ApplyBonusOnStartup(BonusResponse bonus)
    {
        // Only ruby rewards are credited here, and only when the partner config keeps wealth
        // locally; other reward types are logged as errors.
        switch(bonus.rewardType) { 
                case RewardType.RUBIES: {
                    if (PartnerSetup.currentPartnerConfig.localWealth)
                    {
                        Wealth.Add(WealthType.RUBIES, bonus.amount, TransactionType.BonusIncome);
                    }
                } break; //Everything but Ruby should be give on accepting popup, not on launch
                default: { Debug.LogError("ApplyBonusOnStartup " + bonus.rewardType); }break;
        }
        return true;
    }

    private static void OnCollectBonusResponse(BonusResponse bonusResponse)
    {
        // Removal follows ApplyBonusOnStartup's result, so a false return would leave the bonus
        // pending for the next recheck.
        if (ApplyBonusOnStartup(bonusResponse))
        {

            Auth.loginData.bonuses.Remove(bonusResponse);
        }
    }

    private static void ShowPopupAndApplyBonus(Action recheckGiftsAndBonuses, BonusResponse bonusResponse)
    {
        // Ruby bonuses are only removed from the pending list here, while stars, gold, life and
        // item bonuses go through OnCollectBonusResponse; a reward type outside these five opens
        // no popup and stays pending.
        switch (bonusResponse.rewardType)
        {
            case RewardType.RUBIES: 
                BonusPopupRuby.ShowPopup(bonusResponse, recheckGiftsAndBonuses);
                Auth.loginData.bonuses.Remove(bonusResponse);
                break;
            case RewardType.STARS: 
                BonusPopupStars.ShowPopup(bonusResponse, recheckGiftsAndBonuses);
                OnCollectBonusResponse(bonusResponse);
                break;
            case RewardType.GOLD:
                BonusPopupGold.ShowPopup(bonusResponse, recheckGiftsAndBonuses);
                OnCollectBonusResponse(bonusResponse);
                break;
            case RewardType.LIFE:
                BonusPopupLife.ShowPopup(bonusResponse, recheckGiftsAndBonuses);
                OnCollectBonusResponse(bonusResponse);
                break;
            case RewardType.ITEM:
                BonusPopupArtifact.ShowPopup(bonusResponse, recheckGiftsAndBonuses);
                OnCollectBonusResponse(bonusResponse);
                break;
        }
    }


    /// <summary>
    /// Builds the share payload for a won level: level number, localized difficulty, a star string,
    /// the player's name or a localized placeholder, and an image path such as the image folder
    /// followed by Win/FirstCampaign_3.png for three stars in the highest unlocked campaign.
    /// </summary>
    public static ShareObject GetShareObjectWin(int starsCount, DifficultyLevel difficultyLevel)
    {

        DictionaryFixed<string, string> parameters = new DictionaryFixed<string, string>();

        parameters.Add("levelNumber", CampaignLevelIndex.GetLevelNumber(The.level).ToString());
        parameters.Add("difficultyLevel", Localization.Get(difficultyLevel.ToString()));
        parameters.Add("starCount", Utils.Multiply("*", starsCount));

        FriendInfo info = Friends.GetMyInfo();

        if (info != null)
        {
            parameters.Add("username", info.name);
        }
        else
        {
            parameters.Add("username", Localization.Get("Username"));
        }

        Campaign maxUnlockedCampaign = ProgressLogic.GetMaxUnlockedCampaign();

        string winFile = ShareFunctions.GetImageFolder() + "Win/" + maxUnlockedCampaign + "_" + starsCount + ".png";

        return new ShareObject(ShareActionTypes.Win, winFile, parameters) { CurrentLevelIndex = The.level.Index };
    }

    public static void CheckGameKind()
    {
        if (The.gameKind == GameKind.NotSet)
        {
            The.gameKind = GameKind.Campaign;
        }
    }

    /// <summary>
    /// Bot mode also sets fake purchases to match and applies the new scale from GetTimeScale at
    /// once.
    /// </summary>
    static void ToggleBot()
    {
        GlobalSetup.bot = !GlobalSetup.bot;
        GlobalSetup.fakePurchases = GlobalSetup.bot;
        Utils.SetTimeScale(GlobalSetup.GetTimeScale());
    }

    public static void Cheats()
    {
        // This three-flag F2 check runs before the cheats gate, so it can enable developer mode
        // even while cheats are off.
        if (Utils.GetKeyDown(KeyCode.F2, true, true, true))
        {
            GlobalSetup.EnableDeveloper();
        }

        if (!GlobalSetup.cheats)
        {
            return;
        }

        if (Utils.GetKeyDown(KeyCode.F2))
        {
            ToggleBot();
        }

        if (Utils.GetKeyDown(KeyCode.F5))
        {
            GlobalSetup.nguiEnabled = !GlobalSetup.nguiEnabled;
        }
        if (Utils.GetKeyDown(KeyCode.F6))
        {
            GlobalSetup.showFps = !GlobalSetup.showFps;
        }
        if (Utils.GetKeyDown(KeyCode.KeypadPlus))
        {
            // Scales from the current Time.timeScale by 1.5 within 0.011 to 99, so 1 becomes 1.5,
            // then 2.25; it is stored in defaultTimeScale so ResetPause and Unpause restore this
            // speed.
            GlobalSetup.defaultTimeScale = Mathf.Clamp(Time.timeScale * 1.5f, 0.011f, 99f);
            Utils.SetTimeScale(GlobalSetup.GetTimeScale());
        }
        else if (Utils.GetKeyDown(KeyCode.KeypadMinus))
        {
            GlobalSetup.defaultTimeScale = Mathf.Clamp(Time.timeScale / 1.5f, 0.01f, 100f);
            Utils.SetTimeScale(GlobalSetup.GetTimeScale());
        }

        // Holding Shift gives slow (0.1) or fast (10) motion and release returns to 1; the
        // near-zero checks keep a paused game at 0.
        if (Input.GetKeyDown(KeyCode.LeftShift) && Math.Abs(Time.timeScale) > 0.0001f)
        {
            Utils.SetTimeScale(0.1f);
        }
        if (Input.GetKeyDown(KeyCode.RightShift) && Math.Abs(Time.timeScale) > 0.0001f)
        {
            Utils.SetTimeScale(10f);
        }
        if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
        {
            if (Math.Abs(Time.timeScale) > 0.0001f)
            {
                Utils.SetTimeScale(1);
            }
        }
    }

    public static bool IsPaused()
    {
        return isPaused;
    }

    /// <summary>
    /// Drops every outstanding pause at once, whatever nesting was in progress, and restores the
    /// configured time scale.
    /// </summary>
    public static void ResetPause()
    {
        pauseCount = 0;
        isPaused = false;
        Utils.SetTimeScale(GlobalSetup.GetTimeScale());
    }

    /// <summary>
    /// Each Pause needs one matching Unpause; every call with a positive count notifies the three
    /// logic classes, and the clock stops only while a game is actually playing.
    /// </summary>
    public static void Pause()
    {
        pauseCount++;
        if (pauseCount > 0)
        {
            GameLogic.Pause();
            WorldMapLogic.Pause();
            MainMenuLogic.Pause();
            if (IsGamePlaying())
            {
                Utils.SetTimeScale(0);
            }
            isPaused = true;
        }
        
    }

    private static bool IsGamePlaying()
    {
        return The.gameLogic != null && The.gameLogic.IsGamePlaying();
    }

    /// <summary>
    /// Resumes only when the count reaches zero or below, so with two pending pauses the first
    /// Unpause changes nothing; time scale is restored only if Utils reports it paused.
    /// </summary>
    public static void Unpause()
    {
        pauseCount--;
        if (pauseCount <= 0)
        {
            isPaused = false;
            GameLogic.Unpause();
            WorldMapLogic.Unpause();
            MainMenuLogic.Unpause();
            if (Utils.IsPaused())
            {
                Utils.SetTimeScale(GlobalSetup.GetTimeScale());
            }
        }
    }

    public static void BuyBooster(SpellKind spellKind, int i)
    {
        AddBoosterCount(spellKind, i);
    }

    /// <summary>
    /// Adds missing keys with 0 to both the saved Boosters map and TempBoosters, then returns their
    /// sum, e.g. 3 saved plus 2 temporary gives 5; 0 when no progress is loaded.
    /// </summary>
    public static int GetBoosterCount(SpellKind spellKind)
    {
        if (The.progress == null) return 0;
        if (!The.progress.Boosters.ContainsKey(spellKind))
        {
            The.progress.Boosters[spellKind] = 0;
        }

        if (!TempBoosters.ContainsKey(spellKind))
        {
            TempBoosters.Add(spellKind, 0);
        }

        return (int)The.progress.Boosters[spellKind] + TempBoosters[spellKind];
    }

    /// <summary>
    /// Everything counts as available before a game kind is set; otherwise the highest unlocked
    /// level must reach the spell's unlock index in SpellSetup.AvailableSpells for that campaign,
    /// and the running game logic must allow it.
    /// </summary>
    public static bool IsSpellAvailable(SpellKind spell)
    {
        if (The.gameKind == GameKind.NotSet) return true;
        if (The.progress == null) return false;

        var maxCampaignLevel = ProgressLogic.GetMaxUnlockedLevelAndCampaign();
        if (maxCampaignLevel.levelIndex < SpellSetup.AvailableSpells[maxCampaignLevel.campaign][spell]) return false;

        if (The.gameLogic == null)
        {
            return false;
        }

        return The.gameLogic.IsSpellAvailable(spell);
    }

    public static bool CanCastNow(SpellKind spell)
    {
        return The.progress != null
            && IsSpellAvailable(spell)
            && GetBoosterCount(spell) > 0;
    }

    public static void AddBoosterCount(SpellKind spellKind, int delta)
    {
        // Negative deltas drain temporary boosters first: with 2 temporary and delta -5,
        // TempBoosters drops to 0 and the remaining -3 comes off the saved count.
        if (delta < 0 && TempBoosters.ContainsKey(spellKind))
        {
            var tmp = TempBoosters[spellKind];
            var minusDelta = -delta;
            if (-delta > tmp) minusDelta = tmp;
            TempBoosters[spellKind] -= minusDelta;
            delta += minusDelta;
        }
        // Called for its side effect of creating a missing Boosters entry, so the read below finds
        // one.
        GetBoosterCount(spellKind);
        var count = (int)The.progress.Boosters[spellKind];
        The.progress.Boosters[spellKind] = count + delta;
        // Saves only when some change reaches the saved count; a spend fully covered by temporary
        // boosters skips the save.
        if (delta != 0) Saves.SaveProgress();
        BoosterButton.UpdateBoosterButton(spellKind);
    }

    public static void AddTempBooster(SpellKind spellKind, int delta)
    {
        if (!TempBoosters.ContainsKey(spellKind))
        {
            TempBoosters.Add(spellKind, 0);
        }
        TempBoosters[spellKind] += delta;
        BoosterButton.UpdateBoosterButton(spellKind);
    }

    public static void ClearTempBoosters()
    {
        foreach (var key in new List<SpellKind>(TempBoosters.Keys)) // So we don't get "Collection was Modified" exception when setting TempBoosters[key] = 0 while iterating over current collection
        {
            TempBoosters[key] = 0;
            BoosterButton.UpdateBoosterButton(key);
        }
    }

    /// <summary>
    /// Only partners with real-money purchases disabled get these rubies: the every-win amount for
    /// this campaign and level each time, plus the one-time amount when justCompleted is true, each
    /// shown in its own popup.
    /// </summary>
    internal static void ApplyReward(LevelConfig level, bool justCompleted = false)
    {
        if (PartnerSetup.currentPartnerConfig.realMoneyPurchaseDisabled)
        {


            int amount = GoldSetup.RubyRewardForMissionEveryWin[level.Campaign].GetIntValue(level.Index);
            Wealth.Add(WealthType.RUBIES, amount, TransactionType.BonusIncome);
            ConfirmPopup.ShowPopup(string.Format(Localization.Get("RewardEveryWin"), amount + " [ruby]"), string.Empty, null, null);
            Debug.Log("RewardEveryWin " + amount);
            if (justCompleted)
            {
                amount = GoldSetup.RubyRewardForMissionOnce[level.Campaign].GetIntValue(level.Index);
                Wealth.Add(WealthType.RUBIES, amount, TransactionType.BonusIncome);
                ConfirmPopup.ShowPopup(string.Format(Localization.Get("RewardOnce"), amount + " [ruby]"), string.Empty, null, null);
                Debug.Log("RewardOnce " + amount);
            }
        }
    }

    /// <summary>
    /// Raises a limit after repeated campaign fails: with limit 50, interval 3, bonus 0.5 and 7
    /// fails, 7/3 is truncated to 2 steps, giving 50 * 2 = 100; steps cap at 3, so 12 fails give
    /// 125. Below the interval, or outside campaign games, the limit is unchanged.
    /// </summary>
    public static int GetLimitUsingDynamicDifficulty(LevelConfig level, int limit)
    {
        if (The.gameKind == GameKind.Campaign)
        {
            float howOften = CampaignConfig.GetCampaign(level.Campaign).DynamicDifficultyFailInterval.GetValue(level.Index);
            var progress = ProgressLogic.GetLevelProgress(level.Campaign, level.Index);
            var fails = progress.TimesFailed;
            if (fails >= howOften)
            {
                float bonusPerOccurence = CampaignConfig.GetCampaign(level.Campaign).DynamicDifficultyBonus.GetValue(level.Index);
                return (int)(limit * (1 + bonusPerOccurence * (int)Mathf.Min(fails / howOften, 3)));
            }
        }
        return limit;
    }

    /// <summary>
    /// Counts a fail for the current campaign level, creating its entry with LevelProgress(0) on
    /// the first failure, and saves to the server; GetLimitUsingDynamicDifficulty reads this count.
    /// </summary>
    public static void UpdateTimesFailed()
    {
        if (The.gameKind == GameKind.Campaign)
        {
            CampaignProgress campaignProgress = ProgressLogic.GetCampaignProgress(The.level.Campaign);
            LevelProgress levelProgress;
            if (!campaignProgress.levelProgress.TryGetValue(The.level.Index, out levelProgress))
            {
                levelProgress = new LevelProgress(0);
                campaignProgress.levelProgress[The.level.Index] = levelProgress;
            }
            levelProgress.TimesFailed++;
            Saves.SaveProgressToServer();
        }
    }
}
