using System;
using Boomlagoon.JSON;

/// <summary>
/// An int kept scrambled in memory: the value is XORed with a random key of its own, and
/// PintHelper keeps a check copy, so CheckHacking notices a value changed behind its back.
/// A pint never changes; arithmetic gives a new one.
/// </summary>
public class pint
{
    private static readonly System.Random keys = new System.Random();

    private int key;
    private int scrambled;

    public pint(int value)
    {
        key = keys.Next();
        scrambled = value ^ key;
        PintHelper.Register(this, value);
    }

    public long GetValue()
    {
        return (int)this;
    }

    public static implicit operator pint(int value)
    {
        return new pint(value);
    }

    public static explicit operator int(pint value)
    {
        return value.scrambled ^ value.key;
    }

    public static pint operator +(pint a, int b)
    {
        return new pint((int)a + b);
    }

    /// <summary>
    /// The saved form is "value:checksum"; Parse refuses a value whose checksum does not match.
    /// </summary>
    public string EncryptForSave()
    {
        int value = (int)this;
        return value + ":" + Checksum(value);
    }

    /// <summary>
    /// Reads the EncryptForSave form; a missing or broken one throws, naming the member being
    /// read from PintHelper's member-name stack.
    /// </summary>
    public static pint Parse(JSONValue source)
    {
        string text = source != null ? source.Str : null;
        if (text != null)
        {
            string[] parts = text.Split(':');
            int value, checksum;
            if (parts.Length == 2 && int.TryParse(parts[0], out value) && int.TryParse(parts[1], out checksum)
                && checksum == Checksum(value))
            {
                return new pint(value);
            }
        }
        throw new FormatException("Broken saved value of " + PintHelper.MemberPath() + ": " + text);
    }

    private static int Checksum(int value)
    {
        return (value * 7919) ^ 0x2B5A4C31;
    }
}
