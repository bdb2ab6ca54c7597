/*
 * Scene controller that registers itself as The.gameLogic in Awake and keeps score and the count
 * of boosters used. It routes a level's end into the lose or win flow. Both flows set gameEnded,
 * update saved level progress, record level statistics and show popups whose callbacks leave or
 * reload the scene. Boosters are spent through CastBooster, which uses the level's temporary
 * boosters for the Random spell before the global count. The Paused property pushes pause state to
 * the cannon and the rolling sound. ApplyHandicap scales values up after repeated failures on a
 * campaign level.
 */
using System;
using UnityEngine;

public class GameLogic : MonoBehaviour
{
    public LevelConfig DevLevel;
    public pint score;

    /// <summary>
    /// Set by Lose and LevelComplete. It also stops the rolling sound from resuming on unpause.
    /// </summary>
    internal bool gameEnded;
    /// <summary>
    /// Set at the end of Awake; Update does nothing but the hacking check until then.
    /// </summary>
    private bool gameStarted;
    private FinishState finishState;
    
    public AllLevels levelsPrefab;

    /// <summary>
    /// Incremented by OnBoosterUsed and reported with each level statistic.
    /// </summary>
    private int usedBoosters;
    private bool paused;

    public int MoveLimit = 0;
    public int moves = 0;

    /// <summary>
    /// Goes through The.gameLogic, so it requires Awake to have run.
    /// </summary>
    public static long GetCurrentScore()
    {
        return The.gameLogic.score.GetValue();
    }

    /// <summary>
    /// Adds the amount unchanged, refreshes the score UI, and notifies the active quest if there is
    /// one.
    /// </summary>
    public void AddScoreNoMult(int scores)
    {
        score = score + scores;
        The.ui.SyncScore();
        if (The.level.activeQuest != null)
        {
            The.level.activeQuest.OnScoreChanged();
        }
    }

    private void Awake()
    {
        GlobalLogic.ResetPause();
        GlobalSetup.CheckProjectSettings();
        Integration.Init();

        The.gameLogic = this;
		score = 0;
		if (levelsPrefab != null)
        {
            levelsPrefab.Check();
        }
		else
        {
            Debug.LogError("All levels = null!");
        }
		// Campaign, Editor and RandomServerLevel keep the existing The.progress; any other game
		// kind starts from a fresh default save.
		if (The.gameKind == GameKind.Campaign || 
            The.gameKind == GameKind.Editor || 
            The.gameKind == GameKind.RandomServerLevel)
		{

		}
		else
		{
		    The.progress = Progress.CreateDefaultSave();
		}

        gameStarted = true;
	}

    public void Lock()
    {
    }

    public void Unlock()
    {
    }

    public void UnblockInput()
    {
    }

    public void BlockInput()
    {
    }
    
    public void Lose(LostCondition lostCondition, Action onLoseAction = null)
    {
        if (The.progress == null)
        {
            Debug.LogError("Progress is null!!");
        }

        if (The.level == null)
        {
            Debug.LogError("The.Level is null!!");
        }

        // Creates a LevelProgress(0) entry if none exists, then counts the failure. ApplyHandicap
        // reads this TimesFailed value.
        var campaignProgress = ProgressLogic.GetCampaignProgress(The.level.Campaign);
        LevelProgress progress;
        if (!campaignProgress.levelProgress.TryGetValue(The.level.Index, out progress))
        {
            progress = new LevelProgress(0);
            campaignProgress.levelProgress[The.level.Index] = progress;
        }
        progress.TimesFailed++;

        Saves.SaveProgressToServer();
        
        LevelStat.CollectLevelStat((int)score, 0, lostCondition.ToString(), false, 
            ProgressLogic.IsLevelCompleted(The.level), usedBoosters);

        Debug.Log("LOSE!");
        gameEnded = true;
        finishState = FinishState.Lose;
        Debug.LogWarning("Lose: "+ lostCondition + " state:" + finishState);

        SoundUtils.PlaySound(SoundFxManager.instance.GameFailed, 1f);
        GameSounds.StopRepeatable(GameSounds.SoundType.RollingIn);

        // Premium accounts keep their lives; everyone else loses one per loss.
        if (!Wealth.IsPremiumAccount())
        {
            Debug.Log("Lives minus 1");
            Wealth.Consume(WealthType.LIVES, 1, TransactionType.SpendLife);
        }
        else
        {
            Debug.Log("Premium account! no lives are lost!");
        }

        // With no callback given, the lose popup's action quits the game.
        if (onLoseAction == null)
        {
            onLoseAction = ScenesLogic.QuitGame;
        }

        // In both branches the lives popup shows first, and closing it opens the lose popup that
        // carries onLoseAction.
        if (Wealth.IsLivesOk() && lostCondition != LostCondition.ManualLost)
        {
            LiveLostPopup.ShowPopup(lostCondition, Wealth.Get(WealthType.LIVES), Wealth.IsPremiumAccount(), () =>
            {
                LoseLevelPopup.ShowPopup(lostCondition, onLoseAction);
            });
        }
        else
        {
            LiveLostPopup.ShowPopup(lostCondition, Wealth.Get(WealthType.LIVES), Wealth.IsPremiumAccount(), () =>
            {
                LoseLevelPopup.ShowPopup(lostCondition, onLoseAction);
            });            
        }
    }

    /// <summary>
    /// The float result is truncated toward zero: 10 with a 1.15 multiplier gives 11.5, which
    /// becomes 11.
    /// </summary>
    public static int ApplyHandicap(LevelConfig levelConfig, HandicapType type, int value)
    {
        return (int)ApplyHandicap(levelConfig, type, (float)value);
    }

    /// <summary>
    /// Applies only to campaign levels with at least requirement failures. The multiplier is 1 + f
    /// × min(fails/requirement, 3), truncated to an integer step. With requirement 2 and f 0.1,
    /// five fails give 2.5, then 2, so ×1.2. Eight fails give 4, capped at 3, so ×1.3.
    /// </summary>
    public static float ApplyHandicap(LevelConfig levelConfig, HandicapType type, float value)
    {
        if (The.gameKind == GameKind.Campaign)
        {
            float requirement = CampaignSetup.Campaigns[levelConfig.Campaign].GetFailsToHandicap(levelConfig);
            int fails = ProgressLogic.GetLevelProgress(levelConfig.Campaign, levelConfig.Index).TimesFailed;
            if (fails >= requirement)
            {
                float f = CampaignSetup.Campaigns[levelConfig.Campaign].GetHandicap(type, levelConfig);
                return value*(1f + f*(int) Mathf.Min(fails/requirement, 3));
            }

        }

        return value;
    }

    private void Update()
    {
        // Runs every frame, even before gameStarted is set.
        PintHelper.CheckHacking();

        if (!gameStarted)
        {
            return;
        }

        Cheats();
    }

    private void Cheats()
    {
        GlobalLogic.Cheats();
    }
    
	public void LevelComplete()
    {
        // Read before SetLevelCompleted marks the level, so it is true only on the first
        // completion. Its negation is passed as the completed-before flag, matching what Lose
        // passes.
        bool justCompleted = false;
        gameEnded = true;
        // Without progress, saving and statistics are skipped, but the win popup and reward still
        // run, with justCompleted false.
        if (The.progress != null)
        {
            if (!ProgressLogic.IsLevelCompleted(The.level))
            {
                justCompleted = true;
            }
            ProgressLogic.SetLevelCompleted(The.level.Campaign, The.level.Index, (int)score);
            var stars = ProgressLogic.GetStars(The.level);
            LevelStat.CollectLevelStat((int)score, stars,
                string.Empty, true, !justCompleted, usedBoosters);
        }

        SoundUtils.PlaySound(SoundFxManager.instance.Win, 1f);

        // The first callback returns to the editor or the map; replay and next level use
        // ScenesLogic directly.
        WinLevelPopup.ShowPopup(() =>
        {
            if (The.gameKind == GameKind.Editor)
            {
                ScenesLogic.LoadEditor();
            }
            else
            {
                ScenesLogic.LoadMap();
            }
        }, null, ScenesLogic.Replay, ScenesLogic.NextLevel);

        if (The.gameKind == GameKind.Campaign)
        {
            ApplyReward(The.level, justCompleted);
        }

    }

    public bool IsSpellAvailable(SpellKind spell)
    {
        return The.level != null && The.level.IsSpellAvailable(spell);
    }

    /// <summary>
    /// Runs only when the partner config disables real-money purchases. Every win adds a per-level
    /// ruby reward, and the first completion adds a one-time reward. Each reward shows a
    /// confirmation popup.
    /// </summary>
    internal static void ApplyReward(LevelConfig level, bool justCompleted = false)
    {

        if (PartnerSetup.currentPartnerConfig.realMoneyPurchaseDisabled)
        {
            int reward = GoldSetup.RubyRewardForMissionEveryWin[level.Campaign].GetIntValue(level.Index);
            Wealth.Add(WealthType.RUBIES, reward, TransactionType.BonusIncome);
            ConfirmPopup.ShowPopup(string.Format(Localization.Get("RewardEveryWin"), reward), string.Empty, null, null);
            Debug.Log("RewardEveryWin " + reward);
            if (justCompleted)
            {
                int rewardOnce = GoldSetup.RubyRewardForMissionOnce[level.Campaign].GetIntValue(level.Index);
                Wealth.Add(WealthType.RUBIES, rewardOnce, TransactionType.BonusIncome);
                ConfirmPopup.ShowPopup(string.Format(Localization.Get("RewardOnce"), rewardOnce), string.Empty, null,
                    null);
                Debug.Log("RewardOnce " + rewardOnce);
            }
        }
    }

    /// <summary>
    /// Only the Random spell draws on the level's temporary boosters.
    /// </summary>
    public static bool TemporaryBoosterAvailable(SpellKind spellKind)
    {
        return (spellKind == SpellKind.Random) && (The.level.TemporaryBoosters > 0);
    }

    /// <summary>
    /// Returns false when neither a global nor a temporary booster exists. An unlisted spell throws
    /// before anything is spent. After casting, a temporary booster is consumed first if one is
    /// available; otherwise the global count drops by one.
    /// </summary>
    public bool CastBooster(SpellKind spellKind)
    {
        if (GlobalLogic.GetBoosterCount(spellKind) == 0 && !TemporaryBoosterAvailable(spellKind))
        {
            return false;
        }
#pragma warning disable 612,618
        switch (spellKind)
        {
            case SpellKind.None:
                {
                    break;
                }
            case SpellKind.Random:
                The.level.UseBooster(spellKind);
                break;
            case SpellKind.Pause:
                The.level.UseBooster(spellKind);
                break;
            case SpellKind.Rewind:
                The.level.UseBooster(spellKind);
                break;
            case SpellKind.Slow:
                The.level.UseBooster(spellKind);
                break;
            default:
                throw new ArgumentOutOfRangeException("spellKind");
        }
#pragma warning restore 612,618

        if (TemporaryBoosterAvailable(spellKind))
        {
            The.level.TemporaryBoosters--;
            BoosterButton.UpdateBoosterButton(spellKind);
        }
        else
        {
            GlobalLogic.AddBoosterCount(spellKind, -1);
        }
        The.gameLogic.OnBoosterUsed();
        return true;
    }

    public void OnBoosterUsed()
    {
        usedBoosters++;
    }

    /// <summary>
    /// True only from the end of Awake until a win or loss.
    /// </summary>
    public bool IsGamePlaying()
    {
        return gameStarted && !gameEnded;
    }

    public bool Paused
    {
        get
        {
            return paused;
        }

        // Requires The.level and its cannon. Unpausing resumes the rolling loop only when the
        // level is rolling fast and the game has not ended.
        set
        {
            paused = value;
            Debug.Log("Pause:" + paused);
            The.level.cannon.paused = paused;
            if (paused)
            {
                GameSounds.PauseRepeatable(GameSounds.SoundType.RollingIn);
            }
            else if (The.level.fastRolling && !The.gameLogic.gameEnded)
            {
                GameSounds.PlayRepeatable(GameSounds.SoundType.RollingIn);   
            }
        }
    }

    /// <summary>
    /// Each part is skipped if its singleton is not set, so this is callable outside a running
    /// level.
    /// </summary>
    public static void Unpause()
    {
        if (The.gameLogic != null)
        {
            The.gameLogic.Paused = false;
        }
        if (The.ui != null)
        {
            The.ui.Unpause();        
        }
    }

    public static void Pause()
    {
        if (The.gameLogic != null)
        {
            The.gameLogic.Paused = true;
        }
        if (The.ui != null)
        {
            The.ui.Pause();
        }
    }
}
