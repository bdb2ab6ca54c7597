using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// Every bonus's history by bonus id, saved as one JSON string; dates are stored as UTC ticks.
/// </summary>
public class BonusHistoryHolder {
	private Dictionary<string, BonusHistory> histories = new Dictionary<string, BonusHistory>();
	
	public BonusHistory GetHistory(string id) {
		BonusHistory history;
		histories.TryGetValue(id, out history);
		return history;
	}
	
	public void AddHistory(string id, BonusHistory history) {
		histories[id] = history;
	}
	
	public string Serialize() {
		JsonObject target = new JsonObject();
		target.Add("_t", "BonusHistoryHolder");
		JsonObject historiesJson = new JsonObject();
		foreach (KeyValuePair<string, BonusHistory> pair in histories) {
			JsonObject historyJson = new JsonObject();
			historyJson.Add("lastUsed", pair.Value.lastUsed.Ticks);
			historyJson.Add("chainedUse", (long) pair.Value.chainedUse);
			historyJson.Add("oneTimeAllowed", pair.Value.oneTimeAllowed);
			historiesJson.Add(pair.Key, historyJson);
		}
		target.Add("histories", historiesJson);
		return target.ToString();
	}
	
	/// <summary>
	/// An empty or missing string (nothing saved yet) gives an empty holder.
	/// </summary>
	public static BonusHistoryHolder Deserialize(string s) {
		BonusHistoryHolder holder = new BonusHistoryHolder();
		if (string.IsNullOrEmpty(s)) {
			return holder;
		}
		foreach (KeyValuePair<string, JSONValue> pair in JsonObject.Parse(s).GetObject("histories")) {
			JsonObject source = pair.Value.Obj;
			BonusHistory history = new BonusHistory(new DateTime(source.GetLong("lastUsed"), DateTimeKind.Utc), (int) source.GetLong("chainedUse"));
			history.oneTimeAllowed = source.GetBoolean("oneTimeAllowed");
			holder.histories.Add(pair.Key, history);
		}
		return holder;
	}
}
