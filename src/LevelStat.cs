using UnityEngine;

public static class LevelStat
{
    /// <summary>
    /// Writes one statistics line about the level just ended to the log, while statistics are on.
    /// </summary>
    public static void CollectLevelStat(int score, int stars, string reason, bool win, bool replay, int usedBoosters)
    {
        if (!StatisticsSetup.statisticEnabled)
        {
            return;
        }
        Debug.Log(string.Format("LevelStat campaign={0} level={1} win={2} score={3} stars={4} reason={5} replay={6} boosters={7}",
            The.level.Campaign, The.level.Index, win, score, stars, reason, replay, usedBoosters));
    }
}
