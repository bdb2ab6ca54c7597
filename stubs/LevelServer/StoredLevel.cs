// Stand-in for the community level server: one stored level, written for this project.
using System.Collections.Generic;

public class StoredLevel
{
	public string Json;
	// "unchecked", "checked" or "banned".
	public string State = "unchecked";
	public List<int> Ratings = new List<int> ();
	public string Publisher;
}
