// Stand-in for Google Play Games (the platform object): the signed-in user is the engine's
// Social.localUser; unlocked achievements and leaderboard scores are plain text files beside the
// saved games (see SavedGame.cs), so they last from run to run and other players' rows can be
// written by hand: "achievements.txt" holds an achievement id a line, "<leaderboard id>.txt" a
// "user score yyyy-MM-dd" line per score (the local user is "local"). The achievements UI prints
// the unlocked ones on the console. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesScore
	{
		public string userID;
		public long value;
		public int rank;
	}

	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		public static PlayGamesPlatform Instance { get { return instance; } }

		// Stand-in only: what the player has unlocked.
		public IEnumerable<string> UnlockedAchievements { get { return Lines("achievements.txt"); } }

		readonly ISavedGameClient savedGame = new LocalSavedGameClient();

		static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); } }

		static IEnumerable<string> Lines(string file)
		{
			string path = LocalSavedGameClient.PathOf(file);
			return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim() != "") : new string[0];
		}

		static void Add(string file, string line)
		{
			string[] lines = Lines(file).ToArray();
			if (!lines.Contains(line)) File.WriteAllLines(LocalSavedGameClient.PathOf(file), lines.Concat(new[] { line }).ToArray());
		}

		public static PlayGamesPlatform Activate() { return instance; }

		public ISavedGameClient SavedGame { get { return savedGame; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = Social.localUser.authenticated;
			if (ok && progress >= 100.0) Add("achievements.txt", achievementID);
			if (callback != null) callback(ok);
		}

		public void ShowAchievementsUI()
		{
			string[] unlocked = UnlockedAchievements.ToArray();
			Console.WriteLine("Google Play achievements unlocked: " + unlocked.Length);
			foreach (string a in unlocked) Console.WriteLine("  " + a);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = Social.localUser.authenticated;
			if (ok) Add(board + ".txt", Social.localUser.id + " " + score + " " + Today);
			if (callback != null) callback(ok);
		}

		/// <summary>Each player's best score of the time span (AllTime, else today's), highest first.</summary>
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			LeaderboardScoreData data = new LeaderboardScoreData { Valid = Social.localUser.authenticated, Scores = new PlayGamesScore[0] };
			if (data.Valid)
			{
				Dictionary<string, long> best = new Dictionary<string, long>();
				foreach (string line in Lines(leaderboardId + ".txt"))
				{
					string[] row = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					long value = long.Parse(row[1]);
					if ((timeSpan == LeaderboardTimeSpan.AllTime || row[2] == Today) && (!best.ContainsKey(row[0]) || value > best[row[0]])) best[row[0]] = value;
				}
				data.Scores = best.OrderByDescending(b => b.Value).Take(rowCount).Select((b, i) => new PlayGamesScore { userID = b.Key, value = b.Value, rank = i + 1 }).ToArray();
			}
			callback(data);
		}
	}
}
