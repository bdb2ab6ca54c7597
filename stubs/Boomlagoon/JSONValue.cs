// Stand-in for Boomlagoon JSON's JSONValue, written for this project.
using System.Globalization;
using System.Text;

namespace Boomlagoon.JSON
{
	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; set; }
		public double Number {
			get { return number; }
			set { number = value; exact = null; }
		}
		public JsonObject Obj { get; set; }
		public JSONArray Array { get; set; }
		public bool Boolean { get; set; }

		/// <summary>
		/// Unlike Boomlagoon's JSONValue, which holds every number only as a double, this stub also
		/// keeps an integer's exact long beside it. Assigning Number drops that long, so ToString
		/// and Long then go by the double.
		/// </summary>
		double number;
		// An integer keeps its exact value here too, so big longs survive.
		long? exact;

		public JSONValue (JSONValueType type)
		{
			Type = type;
		}

		public JSONValue (string str)
		{
			Type = JSONValueType.String;
			Str = str;
		}

		public JSONValue (double number)
		{
			Type = JSONValueType.Number;
			Number = number;
		}

		public JSONValue (long number)
		{
			Type = JSONValueType.Number;
			Number = number;
			exact = number;
		}

		public JSONValue (bool boolean)
		{
			Type = JSONValueType.Boolean;
			Boolean = boolean;
		}

		public JSONValue (JsonObject obj)
		{
			Type = JSONValueType.Object;
			Obj = obj;
		}

		public JSONValue (JSONArray array)
		{
			Type = JSONValueType.Array;
			Array = array;
		}

		public static implicit operator JSONValue (string str) { return new JSONValue (str); }
		public static implicit operator JSONValue (double number) { return new JSONValue (number); }
		public static implicit operator JSONValue (long number) { return new JSONValue (number); }
		public static implicit operator JSONValue (int number) { return new JSONValue ((long)number); }
		public static implicit operator JSONValue (bool boolean) { return new JSONValue (boolean); }
		public static implicit operator JSONValue (JsonObject obj) { return new JSONValue (obj); }
		public static implicit operator JSONValue (JSONArray array) { return new JSONValue (array); }

		// The value as a long: exact for an integer, else the number cut to a long.
		internal long Long {
			get { return exact ?? (long)Number; }
		}

		// Compact JSON text.
		public override string ToString ()
		{
			switch (Type) {
			case JSONValueType.String:
				return Str == null ? "null" : Quote (Str);
			case JSONValueType.Number:
				return exact.HasValue ? exact.Value.ToString (CultureInfo.InvariantCulture) : Number.ToString ("R", CultureInfo.InvariantCulture);
			case JSONValueType.Object:
				return Obj.ToString ();
			case JSONValueType.Array:
				return Array.ToString ();
			case JSONValueType.Boolean:
				return Boolean ? "true" : "false";
			default:
				return "null";
			}
		}

		internal static string Quote (string s)
		{
			StringBuilder sb = new StringBuilder ("\"");
			foreach (char c in s) {
				if (c == '"' || c == '\\')
					sb.Append ('\\').Append (c);
				else if (c < ' ')
					sb.AppendFormat ("\\u{0:x4}", (int)c);
				else
					sb.Append (c);
			}
			return sb.Append ('"').ToString ();
		}
	}
}
