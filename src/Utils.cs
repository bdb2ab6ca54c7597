using System;
using System.Text;
using UnityEngine;

public static class Utils
{
    public static readonly DateTime UnixStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// The text cut to at most maxLength characters; null stays null.
    /// </summary>
    public static string LimitLength(string text, int maxLength)
    {
        return text == null || text.Length <= maxLength ? text : text.Substring(0, maxLength);
    }

    /// <summary>
    /// The text repeated count times, e.g. ("*", 3) gives "***".
    /// </summary>
    public static string Multiply(string text, int count)
    {
        StringBuilder result = new StringBuilder();
        for (int i = 0; i < count; i++)
        {
            result.Append(text);
        }
        return result.ToString();
    }

    public static void SetTimeScale(float timeScale)
    {
        Time.timeScale = timeScale;
    }

    public static bool IsPaused()
    {
        return Time.timeScale == 0f;
    }

    public static bool BackButtonWasPressed()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }

    /// <summary>
    /// The key pressed this frame with no ctrl, shift or alt held.
    /// </summary>
    public static bool GetKeyDown(KeyCode key)
    {
        return GetKeyDown(key, false, false, false);
    }

    /// <summary>
    /// The key pressed this frame with exactly these modifiers held (left or right of each), so
    /// F2 alone and F2 with ctrl, shift and alt never both fire on one press.
    /// </summary>
    public static bool GetKeyDown(KeyCode key, bool ctrl, bool shift, bool alt)
    {
        return Input.GetKeyDown(key)
            && IsHeld(KeyCode.LeftControl, KeyCode.RightControl) == ctrl
            && IsHeld(KeyCode.LeftShift, KeyCode.RightShift) == shift
            && IsHeld(KeyCode.LeftAlt, KeyCode.RightAlt) == alt;
    }

    private static bool IsHeld(KeyCode left, KeyCode right)
    {
        return Input.GetKey(left) || Input.GetKey(right);
    }

    public static BuildTargetGroupDaldeRio GetPlatform()
    {
        return BuildTargetGroupDaldeRio.Standalone;
    }
}
