using System;
using UnityEngine;

/// <summary>
/// Each edge zone has a unit (x, y) pointing from its edge towards the centre; Center and the
/// classic-mode zone None have (0, 0).
/// </summary>
public static class ArcadeZoneHelper
{
    /// <summary>
    /// Only the classic-mode zone is not arcade.
    /// </summary>
    public static bool IsArcade(ArcadeZone zone)
    {
        return zone != ArcadeZone.None;
    }

    /// <summary>
    /// The zone's unit, which is also the aim from that zone.
    /// </summary>
    public static Vector2 Zone(ArcadeZone zone)
    {
        switch (zone)
        {
            case ArcadeZone.Down:
                return new Vector2(0, 1);
            case ArcadeZone.Up:
                return new Vector2(0, -1);
            case ArcadeZone.Left:
                return new Vector2(1, 0);
            case ArcadeZone.Right:
                return new Vector2(-1, 0);
            default:
                return Vector2.zero;
        }
    }

    public static int GetX(ArcadeZone zone)
    {
        return (int)Zone(zone).x;
    }

    public static int GetY(ArcadeZone zone)
    {
        return (int)Zone(zone).y;
    }

    /// <summary>
    /// The zone whose unit is (x, y): (0, 0) is Center; a corner, where both are set, keeps the
    /// current zone.
    /// </summary>
    public static ArcadeZone FromXY(ArcadeZone current, int x, int y)
    {
        if (x != 0 && y != 0)
        {
            return current;
        }
        foreach (ArcadeZone zone in Enum.GetValues(typeof(ArcadeZone)))
        {
            if (zone != ArcadeZone.None && GetX(zone) == x && GetY(zone) == y)
            {
                return zone;
            }
        }
        return current;
    }
}
