/*
 * Holds the whole save and converts it to and from JSON: one progress entry per campaign and one
 * count per booster. Both directions wrap every nested value in matching PintHelper.PushMemberName
 * and PopMemberName calls, using the same names in the same order. Each value is therefore read
 * and written under the same member path, such as "Boosters" then "Pause".
 */
using Boomlagoon.JSON;
using System;
using System.Collections.Generic;

/// <summary>
/// The whole save: each campaign's progress and the saved booster counts.
/// </summary>
public class Progress {
    public DictionaryFixed<Campaign, CampaignProgress> campaignProgress = new DictionaryFixed<Campaign, CampaignProgress>();
    public DictionaryFixed<SpellKind, pint> Boosters = new DictionaryFixed<SpellKind, pint>();

    /// <summary>
    /// A new player: every campaign opens on its first level, with three of each booster.
    /// </summary>
    public static Progress CreateDefaultSave()
    {
        Progress data = new Progress();

        foreach (Campaign campaign in CampaignSetup.Campaigns.Keys)
        {
            // A maxUnlockedLevelIndex of 1 opens only the first level of each campaign.
            data.campaignProgress[campaign] = new CampaignProgress { maxUnlockedLevelIndex = (pint)1 };
        }

        data.Boosters[SpellKind.Random] = (pint)3;
        data.Boosters[SpellKind.Pause] = (pint)3;
        data.Boosters[SpellKind.Rewind] = (pint)3;
        data.Boosters[SpellKind.Slow] = (pint)3;

        return data;
    }

    public static Progress Deserialize(string s)
    {
        // Passes the parsed object on to DeserializeJson, which returns null for a null object.
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static Progress DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        Progress data = new Progress();

        PintHelper.PushMemberName("campaignProgress");

        JsonObject campaignValues = source.GetObject("campaignProgress");

        // A missing section leaves that collection empty; no defaults are filled in.
        if (campaignValues != null)
        {
            foreach (KeyValuePair<string, JSONValue> pair in campaignValues)
            {
                PintHelper.PushMemberName(pair.Key);

                // Keys are parsed as Campaign names with case taken into account; a name that is
                // not in the enum throws ArgumentException.
                data.campaignProgress.Add((Campaign)Enum.Parse(typeof(Campaign), pair.Key), CampaignProgress.DeserializeJson(pair.Value.Obj));

                PintHelper.PopMemberName();
            }
        }

        PintHelper.PopMemberName();

        PintHelper.PushMemberName("Boosters");

        JsonObject boosterValues = source.GetObject("Boosters");

        if (boosterValues != null)
        {
            foreach (KeyValuePair<string, JSONValue> pair in boosterValues)
            {
                PintHelper.PushMemberName(pair.Key);

                // Counts written with EncryptForSave are read back here with pint.Parse.
                data.Boosters.Add((SpellKind)Enum.Parse(typeof(SpellKind), pair.Key), pint.Parse(pair.Value));

                PintHelper.PopMemberName();
            }
        }

        PintHelper.PopMemberName();

        return data;
    }

    public string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject target = new JsonObject();

        // The "_t" type tag is written, but DeserializeJson does not read it.
        target.Add("_t", "Progress");

        PintHelper.PushMemberName("campaignProgress");

        JsonObject campaignJson = new JsonObject();

        foreach (KeyValuePair<Campaign, CampaignProgress> pair in campaignProgress)
        {
            PintHelper.PushMemberName(pair.Key.ToString());

            campaignJson.Add(pair.Key.ToString(), pair.Value.SerializeJson());

            PintHelper.PopMemberName();
        }

        target.Add("campaignProgress", campaignJson);

        PintHelper.PopMemberName();

        PintHelper.PushMemberName("Boosters");

        JsonObject boostersJson = new JsonObject();

        foreach (KeyValuePair<SpellKind, pint> pair in Boosters)
        {
            PintHelper.PushMemberName(pair.Key.ToString());

            boostersJson.Add(pair.Key.ToString(), pair.Value.EncryptForSave());

            PintHelper.PopMemberName();
        }

        target.Add("Boosters", boostersJson);

        PintHelper.PopMemberName();

        return target;
    }
}
