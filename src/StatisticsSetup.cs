/*
 * Static settings for statistics reporting: an enable flag, a statistics level, the reporting
 * kind, and its endpoint values.
 */
using UnityEngine;

public static class StatisticsSetup
{
    public static int levelOfStatistic;
    public static bool statisticEnabled = true;
    public static StatisticsKind statisticsKind = StatisticsKind.PHP;
    public static string ignoreIp = "x";
    public static string splunkDomain = "logger.example";
    public static int splunkPort = 8044;
    public static string PhpUrl = "http://stats.example/codlog/log.php";
}
