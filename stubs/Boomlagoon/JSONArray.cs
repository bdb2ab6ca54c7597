// Stand-in for Boomlagoon JSON's JSONArray, written for this project.
using System.Collections;
using System.Collections.Generic;

namespace Boomlagoon.JSON
{
	public class JSONArray : IEnumerable<JSONValue>
	{
		readonly List<JSONValue> values = new List<JSONValue> ();

		public int Length {
			get { return values.Count; }
		}

		public JSONValue this[int index] {
			get { return values[index]; }
			set { values[index] = value; }
		}

		public void Add (JSONValue value)
		{
			values.Add (value);
		}

		public IEnumerator<JSONValue> GetEnumerator ()
		{
			return values.GetEnumerator ();
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return values.GetEnumerator ();
		}

		public override string ToString ()
		{
			List<string> items = new List<string> ();
			foreach (JSONValue v in values)
				items.Add (v.ToString ());
			return "[" + string.Join (",", items) + "]";
		}
	}
}
