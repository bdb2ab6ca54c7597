using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the names of the members being read or written, so a parse error can say which member
/// broke, and the check copies of live pints, so CheckHacking can find one changed behind its back.
/// </summary>
public static class PintHelper
{
    private const int CheckKey = 0x5C3E7A19;

    private static readonly Stack<string> memberNames = new Stack<string>();
    private static readonly List<KeyValuePair<WeakReference, int>> checks = new List<KeyValuePair<WeakReference, int>>();

    public static void PushMemberName(string name)
    {
        memberNames.Push(name);
    }

    public static void PopMemberName()
    {
        memberNames.Pop();
    }

    /// <summary>
    /// The names on the stack from the outermost in, e.g. "levelProgress.3.MaxScores".
    /// </summary>
    internal static string MemberPath()
    {
        string[] names = memberNames.ToArray();
        Array.Reverse(names);
        return string.Join(".", names);
    }

    internal static void Register(pint value, int plain)
    {
        checks.Add(new KeyValuePair<WeakReference, int>(new WeakReference(value), plain ^ CheckKey));
    }

    /// <summary>
    /// Compares every live pint with its check copy and logs an error for each that differs; a
    /// pint found changed, or no longer in use, is checked no more.
    /// </summary>
    public static void CheckHacking()
    {
        checks.RemoveAll(IsChangedOrGone);
    }

    private static bool IsChangedOrGone(KeyValuePair<WeakReference, int> check)
    {
        pint value = (pint)check.Key.Target;
        if (value == null)
        {
            return true;
        }
        if ((int)value == (check.Value ^ CheckKey))
        {
            return false;
        }
        Debug.LogError("Hacking detected: a protected value was changed from " + (check.Value ^ CheckKey) + " to " + (int)value);
        return true;
    }
}
