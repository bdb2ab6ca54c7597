using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks one of its values at random, each with a chance in proportion to its weight. Init must
/// run after the values are added.
/// </summary>
public class WeightedChance
{
	private class Entry
	{
		public object value;
		public int weight;
		public bool once;
	}

	private readonly List<Entry> entries = new List<Entry>();

	private int totalWeight;

	/// <summary>
	/// A value added with once is taken out after it is picked the first time.
	/// </summary>
	public void Add(object value, int weight, bool once)
	{
		entries.Add(new Entry { value = value, weight = weight, once = once });
	}

	public void Init()
	{
		totalWeight = 0;
		foreach (Entry entry in entries)
		{
			totalWeight += entry.weight;
		}
	}

	/// <summary>
	/// Null when there is nothing to pick: no values, or every weight 0.
	/// </summary>
	public object GetValue()
	{
		if (totalWeight <= 0)
		{
			return null;
		}
		// Example: weights 30 and 10 give a roll of 0..39; 0..29 picks the first, 30..39 the second.
		int roll = Random.Range(0, totalWeight);
		foreach (Entry entry in entries)
		{
			roll -= entry.weight;
			if (roll < 0)
			{
				if (entry.once)
				{
					entries.Remove(entry);
					Init();
				}
				return entry.value;
			}
		}
		return null;
	}
}
