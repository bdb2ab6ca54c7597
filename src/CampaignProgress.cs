/*
 * Converts a campaign's save state, which is per-level progress records keyed by level index plus
 * the highest unlocked level index, to and from JSON objects, with string wrappers that parse or
 * print that JSON. Reading and writing visit the members in the same order and wrap each member,
 * and each level key, in a matching PintHelper push/pop pair. Each level's own record is handed to
 * LevelProgress for conversion.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;

public class CampaignProgress {
    /// <summary>
    /// Starts empty, so a deserialized object whose JSON lacks "levelProgress" still has an empty
    /// dictionary rather than null.
    /// </summary>
    public DictionaryFixed<int, LevelProgress> levelProgress = new DictionaryFixed<int, LevelProgress>();
    public pint maxUnlockedLevelIndex = (pint)0;

    public static CampaignProgress Deserialize(string s)
    {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static CampaignProgress DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        CampaignProgress data = new CampaignProgress();

        PintHelper.PushMemberName("levelProgress");

        JsonObject levelProgressValues = source.GetObject("levelProgress");

        if (levelProgressValues != null)
        {
            data.levelProgress = new DictionaryFixed<int, LevelProgress>();

            foreach (KeyValuePair<string, JSONValue> pair in levelProgressValues)
            {
                // Keys arrive as strings; a leading plus sign is dropped before parsing, so "+3"
                // and "3" both become 3, and a non-numeric key makes int.Parse throw a
                // FormatException.
                int key = int.Parse(pair.Key.TrimStart('+'));

                PintHelper.PushMemberName(key.ToString());

                LevelProgress dataItem = LevelProgress.DeserializeJson(pair.Value.Obj);

                PintHelper.PopMemberName();

                data.levelProgress.Add(key, dataItem);
            }
        }

        PintHelper.PopMemberName();

        PintHelper.PushMemberName("maxUnlockedLevelIndex");

        data.maxUnlockedLevelIndex = pint.Parse(source.GetValue("maxUnlockedLevelIndex"));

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

        // DeserializeJson does not read or check this type tag.
        target.Add("_t", "CampaignProgress");  

        PintHelper.PushMemberName("levelProgress");

        if (levelProgress != null)
        {
            JsonObject levelProgressJson = new JsonObject();

            foreach (KeyValuePair<int, LevelProgress> pair in levelProgress)
            {
                PintHelper.PushMemberName(pair.Key.ToString());

                levelProgressJson.Add(pair.Key.ToString(), pair.Value.SerializeJson());

                PintHelper.PopMemberName();
            }

            target.Add("levelProgress", levelProgressJson);
        }

        PintHelper.PopMemberName();

        PintHelper.PushMemberName("maxUnlockedLevelIndex");

        target.Add("maxUnlockedLevelIndex", maxUnlockedLevelIndex.EncryptForSave());

        PintHelper.PopMemberName();

        return target;
    }
}
