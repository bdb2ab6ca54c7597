/*
 * Tracks how often a spawn point is used, with unlimited uses when maxSpawns is zero, and sorts
 * points by ascending index.
 */
using UnityEngine;

public class CoinSpawn : MonoBehaviour, System.IComparable
{
    public int maxSpawns;
    private int spawns;
    public int index = -1;

    public bool CheckOnSpawn()
    {
        // Counting happens before the check, so with maxSpawns 2 the second call returns false.
        this.spawns++;
        return this.CanSpawn();
    }

    public bool CanSpawn()
    {
        return this.maxSpawns == 0 || this.spawns < this.maxSpawns;
    }

    public int CompareTo(object obj)
    {
        var other = obj as CoinSpawn;
        return this.index - other.index;
    }
}
