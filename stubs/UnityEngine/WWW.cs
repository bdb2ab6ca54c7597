// Stand-in for the engine's WWW (UnityEngine), written for this project.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	// An HTTP request run in the background; a coroutine that yields it goes on once it is done.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient ();
		internal static int inFlight;
		volatile bool done;
		string body = "", failure;
		Dictionary<string, string> headers = new Dictionary<string, string> ();

		public WWW (string url) : this (url, null) { }

		// With a form, a POST of its fields as application/x-www-form-urlencoded; else a GET.
		public WWW (string url, WWWForm form)
		{
			System.Threading.Interlocked.Increment (ref inFlight);
			Task.Run (async () => {
				try {
					using (var response = form == null ? await client.GetAsync (url) : await client.PostAsync (url, new FormUrlEncodedContent (form.fields))) {
						var received = new Dictionary<string, string> ();
						received ["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
						foreach (var h in response.Headers) received [h.Key.ToUpperInvariant ()] = string.Join (", ", h.Value);
						foreach (var h in response.Content.Headers) received [h.Key.ToUpperInvariant ()] = string.Join (", ", h.Value);
						body = await response.Content.ReadAsStringAsync ();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
						headers = received;
					}
				} catch (Exception e) {
					failure = e.Message;
				}
				done = true;
				System.Threading.Interlocked.Decrement (ref inFlight);
			});
		}

		public bool isDone { get { return done; } }
		public string text { get { return body; } }
		public string error { get { return failure; } }
		public Dictionary<string, string> responseHeaders { get { return headers; } }

		public static string EscapeURL (string s) { return WebUtility.UrlEncode (s); }
	}
}
