/*
 * Composable unlock rules for campaigns: each rule answers Fits for a campaign and reports whether
 * it involves friends, rubies or an artifact and the amount needed. Leaf rules check premium
 * status, friend count or ruby balance, while And and Or composites combine child rules and
 * forward the type queries to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

/// <summary>
/// Defaults report no friend, ruby or artifact requirement and zero amounts; each leaf overrides
/// only what it represents.
/// </summary>
public abstract class LevelRequirements
{
    public abstract bool Fits(Campaign campaign);

    public virtual bool IsFriends()
    {
        return false;
    }
    public virtual bool IsRuby()
    {
        return false;
    }
    public virtual bool IsArtifact()
    {
        return false;
    }

    public virtual int GetFriends()
    {
        return 0;
    }
    public virtual int GetRuby()
    {
        return 0;
    }

    public virtual ArtifactKind GetArtifact()
    {
        return ArtifactKind.None;
    }
}

public class LevelRequirementsNone : LevelRequirements
{
    public override bool Fits(Campaign campaign)
    {
        return true;
    }
}

/// <summary>
/// IEnumerable plus a public Add allows collection-initializer syntax, e.g. new
/// LevelRequirementsAnd { a, b }.
/// </summary>
public abstract class LevelRequirementsComposite : LevelRequirements, IEnumerable<LevelRequirements>
{
    protected List<LevelRequirements> requirements;

    public LevelRequirementsComposite()
    {
        requirements = new List<LevelRequirements>();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Add(LevelRequirements requirements)
    {
        this.requirements.Add(requirements);
    }

    public IEnumerator<LevelRequirements> GetEnumerator()
    {
        return requirements.GetEnumerator();
    }

    /// <summary>
    /// A composite has a type when any child has it, searched in Add order; nested composites
    /// answer through these same overrides.
    /// </summary>
    public override bool IsFriends()
    {
        foreach (var requirement in requirements)
        {
            if (requirement.IsFriends()) return true;
        }
        return false;
    }

    public override bool IsRuby()
    {
        foreach (var requirement in requirements)
        {
            if (requirement.IsRuby()) return true;
        }
        return false;
    }

    public override bool IsArtifact()
    {
        foreach (var requirement in requirements)
        {
            if (requirement.IsArtifact()) return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the amount of the first friends rule in Add order, so later friends rules are not
    /// consulted; 0 means there is none.
    /// </summary>
    public override int GetFriends()
    {
        foreach (var requirement in requirements)
        {
            if (requirement.IsFriends()) return requirement.GetFriends();
        }
        return 0;
    }

    public override int GetRuby()
    {
        foreach (var requirement in requirements)
        {
            if (requirement.IsRuby()) return requirement.GetRuby();
        }
        return 0;
    }

    public override ArtifactKind GetArtifact()
    {
        foreach (var requirement in requirements)
        {
            if (requirement.IsArtifact()) return requirement.GetArtifact();
        }
        return ArtifactKind.None;
    }
}

public class LevelRequirementsOr: LevelRequirementsComposite
{
    /// <summary>
    /// True as soon as any child fits; an empty Or never fits.
    /// </summary>
    public override bool Fits(Campaign campaign)
    {
        foreach (var requirement in requirements)
        {
            if (requirement.Fits(campaign)) return true;
        }
        return false;
    }
}

public class LevelRequirementsAnd: LevelRequirementsComposite
{
    /// <summary>
    /// False at the first child that does not fit; an empty And always fits, like
    /// LevelRequirementsNone.
    /// </summary>
    public override bool Fits(Campaign campaign)
    {
        foreach (var requirement in requirements)
        {
            if (!requirement.Fits(campaign)) return false;
        }
        return true;
    }
}

public class LevelRequirementsVip : LevelRequirements
{
    public override bool Fits(Campaign campaign)
    {
        return Wealth.IsPremiumAccount();
    }
}

public class LevelRequirementsFriends : LevelRequirements
{
    private int friends;

    public LevelRequirementsFriends(int friends)
    {
        this.friends = friends;
    }

    /// <summary>
    /// Met once the friend count reaches the threshold, e.g. 3 required and 3 friends fits.
    /// </summary>
    public override bool Fits(Campaign campaign)
    {
        return Friends.GetFriendsCount() >= friends;
    }

    public override bool IsFriends()
    {
        return true;
    }

    public override int GetFriends()
    {
        return friends;
    }
}

public class LevelRequirementsRuby : LevelRequirements
{
    private int ruby;

    public LevelRequirementsRuby(int ruby)
    {
        this.ruby = ruby;
    }

    /// <summary>
    /// Met when the current RUBIES balance is at least the required amount.
    /// </summary>
    public override bool Fits(Campaign campaign)
    {
        return Wealth.Get(WealthType.RUBIES) >= ruby;
    }

    public override bool IsRuby()
    {
        return true;
    }
    public override int GetRuby()
    {
        return ruby;
    }
}
