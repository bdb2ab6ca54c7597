using UnityEngine;

/// <summary>
/// Names five finish states split between campaign and skirmish, plus PreLose.
/// </summary>
public enum StatisticsFinishState
{
	PreLose,
	WinCampaign,
	WinSkirmish,
	LoseCampaign,
	WinOrLoseSkirmish
}
