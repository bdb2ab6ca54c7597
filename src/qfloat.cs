using System;

/// <summary>
/// A value per level index: index i gives values[i], an index past the end gives the last value,
/// a negative index the first, and an empty qfloat gives 0.
/// </summary>
public class qfloat
{
    private readonly float[] values;

    public qfloat(params float[] values)
    {
        this.values = values;
    }

    public float GetValue(int levelIndex)
    {
        if (values.Length == 0)
        {
            return 0;
        }
        return values[Math.Max(0, Math.Min(levelIndex, values.Length - 1))];
    }

    public int GetIntValue(int levelIndex)
    {
        return (int)Math.Round(GetValue(levelIndex));
    }
}
