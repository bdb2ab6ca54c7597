using UnityEngine;

/// <summary>
/// A mini quest: reach a goal within a time limit for a score reward. The templates are inactive
/// children of the level's MiniQuest object; the level clones one and activates it, which starts
/// it.
/// </summary>
public class Quest : MonoBehaviour
{
	public enum Goal
	{
		Score,
		ShootCombo,
		RollCombo,
		BallsExploded,
		CoinsCollected
	}

	public Goal goal;

	public int amount;

	/// <summary>
	/// For BallsExploded: the colour to explode; None means any colour.
	/// </summary>
	public ColorKind color;

	public float timeLimit;

	public int reward;

	internal int progress;

	private float startTime;

	private long startScore;

	private void Awake()
	{
		this.startTime = Time.time;
		this.startScore = GameLogic.GetCurrentScore();
	}

	/// <summary>
	/// Completion and time-out are handled here rather than in the events, so a quest finishes
	/// outside the level code that reports its progress.
	/// </summary>
	private void Update()
	{
		if (this.progress >= this.amount)
		{
			// Removes this quest, so this runs once.
			The.level.OnQuestComplete(this.reward);
		}
		else if (this.TimeLeft() <= 0f)
		{
			The.level.RemoveQuest();
		}
		else
		{
			The.ui.GetQuestPanel().Show(this);
		}
	}

	/// <summary>
	/// The level still holds enough balls (of the colour, if one is set) for the goal.
	/// </summary>
	public bool Eligible()
	{
		if (this.goal == Goal.BallsExploded)
		{
			return The.level.BallsAvailable(this.amount, (this.color == ColorKind.None) ? null : (ColorKind?)this.color);
		}
		return true;
	}

	public bool Active()
	{
		return this.progress < this.amount && this.TimeLeft() > 0f;
	}

	internal float TimeLeft()
	{
		return this.startTime + this.timeLimit - Time.time;
	}

	/// <summary>
	/// The score gained since the quest started.
	/// </summary>
	public void OnScoreChanged()
	{
		if (this.goal == Goal.Score)
		{
			this.SetProgress((int)(GameLogic.GetCurrentScore() - this.startScore));
		}
	}

	public void OnShootCombo(int combo)
	{
		if (this.goal == Goal.ShootCombo)
		{
			this.SetProgress(combo);
		}
	}

	public void OnRollCombo(int combo)
	{
		if (this.goal == Goal.RollCombo)
		{
			this.SetProgress(combo);
		}
	}

	public void OnBallsExploded(ColorKind ballColor, int count)
	{
		if (this.goal == Goal.BallsExploded && (this.color == ColorKind.None || this.color == ballColor))
		{
			this.SetProgress(this.progress + count);
		}
	}

	public void OnCoinCollected()
	{
		if (this.goal == Goal.CoinsCollected)
		{
			this.SetProgress(this.progress + 1);
		}
	}

	/// <summary>
	/// Progress counts only while the quest is running.
	/// </summary>
	private void SetProgress(int value)
	{
		if (this.Active())
		{
			this.progress = value;
		}
	}
}
