// Stand-in for Boomlagoon JSON's JsonObject, written for this project.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JsonObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		// Keeps the keys in the order they were added.
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue> ();

		public JSONValue this[string key] {
			get { return GetValue (key); }
			set { values[key] = value; }
		}

		// A key added again takes the new value.
		public void Add (string key, JSONValue value)
		{
			values[key] = value;
		}

		public bool ContainsKey (string key)
		{
			return values.ContainsKey (key);
		}

		// Null where the key is missing.
		public JSONValue GetValue (string key)
		{
			JSONValue value;
			return values.TryGetValue (key, out value) ? value : null;
		}

		public JsonObject GetObject (string key)
		{
			JSONValue value = GetValue (key);
			return value == null ? null : value.Obj;
		}

		public string GetString (string key)
		{
			JSONValue value = GetValue (key);
			return value == null ? null : value.Str;
		}

		public double GetNumber (string key)
		{
			JSONValue value = GetValue (key);
			return value == null ? 0 : value.Number;
		}

		public long GetLong (string key)
		{
			JSONValue value = GetValue (key);
			return value == null ? 0 : value.Long;
		}

		public bool GetBoolean (string key)
		{
			JSONValue value = GetValue (key);
			return value != null && value.Boolean;
		}

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator ()
		{
			return values.GetEnumerator ();
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return values.GetEnumerator ();
		}

		// Compact JSON text, which Parse reads back.
		public override string ToString ()
		{
			List<string> items = new List<string> ();
			foreach (KeyValuePair<string, JSONValue> pair in values)
				items.Add (JSONValue.Quote (pair.Key) + ":" + pair.Value);
			return "{" + string.Join (",", items) + "}";
		}

		// Null for text that is not a JSON object.
		public static JsonObject Parse (string text)
		{
			try {
				using (JsonDocument doc = JsonDocument.Parse (text ?? string.Empty)) {
					return doc.RootElement.ValueKind == JsonValueKind.Object ? Read (doc.RootElement).Obj : null;
				}
			} catch (JsonException) {
				return null;
			}
		}

		static JSONValue Read (JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				JsonObject obj = new JsonObject ();
				foreach (JsonProperty p in e.EnumerateObject ())
					obj.Add (p.Name, Read (p.Value));
				return obj;
			case JsonValueKind.Array:
				JSONArray array = new JSONArray ();
				foreach (JsonElement item in e.EnumerateArray ())
					array.Add (Read (item));
				return array;
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.Number:
				long l;
				return e.TryGetInt64 (out l) ? new JSONValue (l) : new JSONValue (e.GetDouble ());
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return new JSONValue (JSONValueType.Null);
			}
		}
	}
}
