public static class LanguageUtils
{
    /// <summary>
    /// Minutes and seconds, e.g. 65 gives "1:05".
    /// </summary>
    public static string ToFullStringTime(int seconds)
    {
        return string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// The count and its unit's localized name put into format, e.g. (5, "Moves", "{0} {1}").
    /// </summary>
    public static string GetUnits(int count, string unitKey, string format)
    {
        return string.Format(format, count, Localization.Get(unitKey));
    }
}
