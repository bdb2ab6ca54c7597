/*
 * Records one level's best score and failure count and converts them to and from JSON, using the
 * same field order and PintHelper push/pop pairing as CampaignProgress.
 */
using Boomlagoon.JSON;

public class LevelProgress {
    public int MaxScores;
    public int TimesFailed;

    /// <summary>
    /// DeserializeJson calls this constructor and fills the fields afterwards; both fields start at
    /// 0.
    /// </summary>
    public LevelProgress()
    { }

    public LevelProgress(int maxScores)
    {
        MaxScores = maxScores;
    }

    public static LevelProgress Deserialize(string s)
    {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static LevelProgress DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }

        LevelProgress data = new LevelProgress();

        PintHelper.PushMemberName("MaxScores");

        // JSON numbers are read as long and narrowed to int; SerializeJson widens them back to
        // long when writing.
        data.MaxScores = (int)source.GetLong("MaxScores");

        PintHelper.PopMemberName();

        PintHelper.PushMemberName("TimesFailed");

        data.TimesFailed = (int)source.GetLong("TimesFailed");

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

        // Written as a type tag; DeserializeJson does not read it.
        target.Add("_t", "LevelProgress");  

        PintHelper.PushMemberName("MaxScores");

        target.Add("MaxScores", (long)MaxScores);

        PintHelper.PopMemberName();

        PintHelper.PushMemberName("TimesFailed");

        target.Add("TimesFailed", (long)TimesFailed);

        PintHelper.PopMemberName();

        return target;
    }
}
