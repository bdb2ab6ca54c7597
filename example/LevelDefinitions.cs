using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The campaign's levels as the level designer left them: each level's settings and its path's
/// points in the order the designer placed them in the path editor (the first point is the path's
/// start, the second its end, the rest fall between their nearest nodes).
/// </summary>
public static class LevelDefinitions
{
    public const int Count = 3;

    /// <summary>The arcade-mode level.</summary>
    public const int ArcadeLevel = 3;

    /// <summary>The level with a water tile.</summary>
    public const int WaterLevel = 2;

    private static readonly Vector2[][] PathPlacements =
    {
        new[]
        {
            new Vector2(-17, 7), new Vector2(-12, 2), new Vector2(-4, 7.5f), new Vector2(8, 7), new Vector2(-4, -7),
            new Vector2(13.5f, -1), new Vector2(13, 4), new Vector2(4, -7), new Vector2(11, -5.5f),
            new Vector2(-10, -5.5f), new Vector2(-13, -2)
        },
        new[]
        {
            new Vector2(-17, -7), new Vector2(-13, 2), new Vector2(-8, -7.5f), new Vector2(2, -7), new Vector2(0, 7),
            new Vector2(12, -6), new Vector2(11, 6), new Vector2(14, 0), new Vector2(-10, 6)
        },
        new[]
        {
            new Vector2(-17, 7), new Vector2(2, -4), new Vector2(-5, 7.5f), new Vector2(7, 7), new Vector2(12, 1.5f),
            new Vector2(14, 5), new Vector2(0, 1), new Vector2(-8, -4), new Vector2(-12, 1), new Vector2(-14, -2)
        }
    };

    private static readonly int[] ColorCounts = { 4, 5, 4 };

    /// <summary>
    /// The level's data, as stored on its LevelConfig in the campaign's levels prefab and in its scene.
    /// </summary>
    public static void Apply(LevelConfig level, int index)
    {
        level.Campaign = Campaign.FirstCampaign;
        level.Index = index;
        level.author = string.Empty;
        level.authorEmail = string.Empty;
        level.description = string.Empty;
        level.id = "level" + index.ToString("D2");
        level.WinCondition = WinCondition.Scores;
        level.TargetScore = 300;
        level.TwoStarsScore = 700 + 100 * index;
        level.ThreeStarsScore = 1200 + 200 * index;
        level.ballsToCreate = 30 + 5 * index;
        level.ballsToRollIn = 12;
        level.ArcadeMode = index == ArcadeLevel;
        level.ArcadeZones = new List<ArcadeZone>();
        level.bonusCoinDropChance = index == ArcadeLevel ? 25 : 0;
        level.MaxQuests = 3;
        level.DelayBeforeCoinSpawns = 15;
        level.DelayBetweenCoinSpawns = 15;
        level.DelayBeforeQuests = 10;
        level.DelayBetweenQuests = 10;
        level.QuestDelayDeviate = 2f;
        var prefabs = new List<Ball>();
        for (int i = 0; i < ColorCounts[(index - 1) % ColorCounts.Length]; i++)
        {
            prefabs.Add(Assets.BallPrefab(Assets.BallColors[i]));
        }
        level.ballPrefabs = prefabs.ToArray();
    }

    /// <summary>
    /// Lays the level's path out as the path editor does: each point goes between its nearest node
    /// and that node's nearer neighbour; then the discrete path that balls follow and the terrain
    /// strip along it.
    /// </summary>
    public static ZumaPath BuildPath(GameObject pathObject, int index)
    {
        ZumaPath path = pathObject.AddComponent<ZumaPath>();
        path.defaultSpeed = 1.5f;
        Vector2[] placements = PathPlacements[(index - 1) % PathPlacements.Length];
        path.nodes[0].position = placements[0];
        for (int i = 1; i < placements.Length; i++)
        {
            int closest = path.GetClosestSegment(placements[i]);
            int neighbor = path.GetClosestNeighbor(closest, placements[i]);
            path.AddNode(placements[i], closest, neighbor);
        }
        path.CalculateDiscretePath();
        path.AlignFerrTerrain();
        return path;
    }
}
