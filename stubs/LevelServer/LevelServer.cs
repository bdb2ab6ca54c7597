// Stand-in for the community level server, written for this project: keeps levels in memory and answers the game's actions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

public class LevelServer
{
	public Dictionary<string, StoredLevel> Levels = new Dictionary<string, StoredLevel> ();

	readonly HttpListener listener = new HttpListener ();
	readonly Random random = new Random ();

	public LevelServer (int port)
	{
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
	}

	public void Start ()
	{
		listener.Start ();
		listener.BeginGetContext (OnRequest, null);
	}

	public void Stop ()
	{
		listener.Stop ();
	}

	void OnRequest (IAsyncResult result)
	{
		HttpListenerContext context;
		try {
			context = listener.EndGetContext (result);
		} catch (Exception) {
			return; // stopped
		}
		listener.BeginGetContext (OnRequest, null);
		int status = 200;
		string body;
		try {
			lock (Levels)
				body = Answer (context.Request, ref status);
		} catch (Exception e) {
			// A malformed request (no level, a rating that is no number) is refused, the server goes on.
			status = 400;
			body = e.Message;
			Console.WriteLine ("  refused: " + e.Message);
		}
		byte[] bytes = Encoding.UTF8.GetBytes (body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.OutputStream.Write (bytes, 0, bytes.Length);
		context.Response.Close ();
	}

	string Answer (HttpListenerRequest request, ref int status)
	{
		string action = request.QueryString["action"];
		string account = request.QueryString["account"];
		string uid = request.QueryString["uid"];
		Console.WriteLine ("{0} {1} uid={2} game={3} by {4}", request.HttpMethod, action, uid, request.QueryString["game"], account);
		switch (action) {
		case "publish":
			string json;
			using (StreamReader reader = new StreamReader (request.InputStream, Encoding.UTF8))
				json = HttpUtility.ParseQueryString (reader.ReadToEnd ())["level"];
			string id = IdOf (json) ?? Guid.NewGuid ().ToString ();
			Levels[id] = new StoredLevel { Json = json, Publisher = account };
			Report ("publish", id, account);
			return id;
		case "getRandomChecked":
		case "getRandomUnchecked":
			string state = action == "getRandomChecked" ? "checked" : "unchecked";
			List<string> candidates = Levels.Keys.Where (k => Levels[k].State == state).ToList ();
			if (candidates.Count == 0) {
				Console.WriteLine ("  no {0} level to serve", state);
				return string.Empty;
			}
			string served = candidates[random.Next (candidates.Count)];
			Console.WriteLine ("  served {0}", served);
			return Levels[served].Json;
		case "markAsChecked":
		case "rateAsChecked":
			return Change (action, uid, account, "checked", ref status);
		case "markAsBanned":
		case "rateAsBanned":
			return Change (action, uid, account, "banned", ref status);
		case "rate":
			StoredLevel level = Find (uid, ref status);
			if (level == null)
				return "unknown level";
			level.Ratings.Add (int.Parse (request.QueryString["rating"]));
			Report ("rate " + request.QueryString["rating"], uid, account);
			return "ok";
		default:
			status = 400;
			return "unknown action";
		}
	}

	string Change (string action, string uid, string account, string state, ref int status)
	{
		StoredLevel level = Find (uid, ref status);
		if (level == null)
			return "unknown level";
		level.State = state;
		Report (action, uid, account);
		return "ok";
	}

	// The level stored under uid; null, and status 404, where there is none.
	StoredLevel Find (string uid, ref int status)
	{
		StoredLevel level;
		if (uid != null && Levels.TryGetValue (uid, out level))
			return level;
		status = 404;
		return null;
	}

	// The `id` field of the level's JSON, or null where it has none.
	static string IdOf (string json)
	{
		try {
			using (JsonDocument doc = JsonDocument.Parse (json)) {
				JsonElement id;
				if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty ("id", out id) && id.ValueKind == JsonValueKind.String && id.GetString () != string.Empty)
					return id.GetString ();
			}
		} catch (JsonException) {
		}
		return null;
	}

	void Report (string change, string uid, string account)
	{
		StoredLevel level = Levels[uid];
		Console.WriteLine ("  {0} {1} by {2}: now {3}, ratings [{4}], published by {5}", change, uid, account, level.State,
			string.Join (", ", level.Ratings), level.Publisher);
	}
}
