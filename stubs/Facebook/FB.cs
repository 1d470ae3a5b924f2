// Stand-in for the Facebook SDK for Unity (FB, Graph API calls): a local user (name from the
// setting FB_USER_NAME, default "Player"), friends with their scores from the setting FB_FRIENDS
// ("Ann:120,Bob:40", read at Init) or added by a test with AddFriend, and scores, all kept in
// memory. Login always succeeds; Graph queries answer with the Graph API's JSON shapes in
// FBResult.Text. Callbacks run at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public enum HttpMethod { GET, POST }

	public class FBResult
	{
		public string Error;
		public string Text;
		public Texture2D Texture;
	}

	public static class FB
	{
		public const string LocalUserId = "100000000000001";
		static readonly Dictionary<string, string> names = new Dictionary<string, string>();
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		// Stand-in only, for tests: a friend of the local user with a score.
		public static void AddFriend(string id, string name, long score)
		{
			names[id] = name;
			scores[id] = score;
		}

		public static void Init(Action onInitComplete)
		{
			IsInitialized = true;
			foreach (string f in (Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] nameScore = f.Split(':');
				AddFriend(nameScore[0], nameScore[0], long.Parse(nameScore[1]));
			}
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<FBResult> callback)
		{
			IsLoggedIn = true;
			if (callback != null) callback(new FBResult { Text = MiniJSON.Json.Serialize(new Dictionary<string, object> { { "user_id", LocalUserId } }) });
		}

		public static void LogOut() { IsLoggedIn = false; }

		public static void API(string query, HttpMethod method, FacebookDelegate<FBResult> callback, Dictionary<string, string> formData = null)
		{
			FBResult result = new FBResult();
			string path = query.Split('?')[0];
			string myName = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "Player";
			if (!IsLoggedIn) result.Error = "not logged in";
			else if (path == "/me")
				result.Text = MiniJSON.Json.Serialize(new Dictionary<string, object> { { "id", LocalUserId }, { "name", myName } });
			else if (path == "/me/picture")
				result.Texture = new Texture2D(100, 100);
			else if (path == "/me/friends")
			{
				List<object> data = new List<object>();
				foreach (KeyValuePair<string, string> f in names) data.Add(new Dictionary<string, object> { { "id", f.Key }, { "name", f.Value } });
				result.Text = MiniJSON.Json.Serialize(new Dictionary<string, object> { { "data", data } });
			}
			else if (path == "/me/scores" && method == HttpMethod.POST && formData != null && formData.ContainsKey("score"))
			{
				scores[LocalUserId] = long.Parse(formData["score"]);
				result.Text = "{\"success\":true}";
			}
			else if (path == "/app/scores")
			{
				List<KeyValuePair<string, long>> sorted = new List<KeyValuePair<string, long>>(scores);
				sorted.Sort((a, b) => b.Value.CompareTo(a.Value));
				List<object> data = new List<object>();
				foreach (KeyValuePair<string, long> s in sorted)
				{
					string name = s.Key == LocalUserId ? myName : names[s.Key];
					data.Add(new Dictionary<string, object> { { "user", new Dictionary<string, object> { { "id", s.Key }, { "name", name } } }, { "score", s.Value } });
				}
				result.Text = MiniJSON.Json.Serialize(new Dictionary<string, object> { { "data", data } });
			}
			else result.Error = "unsupported query " + query;
			if (callback != null) callback(result);
		}
	}
}
