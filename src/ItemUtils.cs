/*
 * Classifies item kinds into armor, weapon and bullet groups by their position in the ItemKind
 * enum, and checks whether a found-items dictionary holds any key from a group. Every range check
 * is exclusive at both ends, so the marker values themselves never count. Correctness depends on
 * the enum's declaration order placing each group between its markers.
 */
using System.Collections.Generic;

public static class ItemUtils
{

    public static bool IsArmor(ItemKind item)
    {
        // MinArmor and MaxArmor themselves are not armor.
        return item > ItemKind.MinArmor && item < ItemKind.MaxArmor;
    }

    public static bool IsWeapon(ItemKind item)
    {
        // The weapon range spans None to MaxWeapon, below the bullet range.
        return item > ItemKind.None && item < ItemKind.MaxWeapon;
    }

    public static bool IsBullet(ItemKind item)
    {
        // MinBullet and MaxBullet themselves are not bullets.
        return item > ItemKind.MinBullet && item < ItemKind.MaxBullet;
    }

    /// <summary>
    /// Only keys are examined, so a key whose count is 0 still counts. An empty dictionary returns
    /// false.
    /// </summary>
    public static bool ContainsArmor(Dictionary<ItemKind, int> foundItemsSum)
    {
        foreach (var kind in foundItemsSum.Keys)
        {
            if (IsArmor(kind))
            {
                return true;
            }
        }
        return false;
    }

    public static bool ContainsAmmo(Dictionary<ItemKind, int> foundItemsSum)
    {
        foreach (var kind in foundItemsSum.Keys)
        {
            if (IsBullet(kind))
            {
                return true;
            }
        }
        return false;
    }

    public static bool ContainsWeapon(Dictionary<ItemKind, int> foundItemsSum)
    {
        foreach (var kind in foundItemsSum.Keys)
        {
            if (IsWeapon(kind))
            {
                return true;
            }
        }
        return false;
    }
}
