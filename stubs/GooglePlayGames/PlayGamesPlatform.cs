// Stand-in for Google Play Games (the platform object): the signed-in user is the engine's
// Social.localUser; achievements and leaderboard scores are kept in memory for that user; saved
// games are files in a local folder (see SavedGame.cs). Callbacks run at once.
using System;
using System.Collections.Generic;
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

		// Stand-in only: what the player has unlocked and how often the achievements UI was asked for.
		public readonly HashSet<string> UnlockedAchievements = new HashSet<string>();
		public int AchievementsUIShown;

		readonly Dictionary<string, List<KeyValuePair<long, DateTime>>> scores = new Dictionary<string, List<KeyValuePair<long, DateTime>>>();
		readonly ISavedGameClient savedGame = new LocalSavedGameClient();

		public static PlayGamesPlatform Activate() { return instance; }

		public ISavedGameClient SavedGame { get { return savedGame; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = Social.localUser.authenticated;
			if (ok && progress >= 100.0) UnlockedAchievements.Add(achievementID);
			if (callback != null) callback(ok);
		}

		public void ShowAchievementsUI() { AchievementsUIShown++; }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = Social.localUser.authenticated;
			if (ok)
			{
				if (!scores.ContainsKey(board)) scores[board] = new List<KeyValuePair<long, DateTime>>();
				scores[board].Add(new KeyValuePair<long, DateTime>(score, DateTime.Now));
			}
			if (callback != null) callback(ok);
		}

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			LeaderboardScoreData data = new LeaderboardScoreData { Valid = Social.localUser.authenticated, Scores = new PlayGamesScore[0] };
			if (data.Valid && scores.ContainsKey(leaderboardId))
			{
				long best = long.MinValue;
				foreach (KeyValuePair<long, DateTime> s in scores[leaderboardId])
					if ((timeSpan == LeaderboardTimeSpan.AllTime || s.Value.Date == DateTime.Now.Date) && s.Key > best) best = s.Key;
				if (best != long.MinValue)
					data.Scores = new PlayGamesScore[] { new PlayGamesScore { userID = Social.localUser.id, value = best, rank = 1 } };
			}
			callback(data);
		}
	}
}
