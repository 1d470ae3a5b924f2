// Stand-in for Google Play Games (BasicApi): the option enums and the leaderboard answer.
namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCachedOrNetwork, ReadNetworkOnly }

	public enum LeaderboardStart { TopScores, PlayerCentered }

	public enum LeaderboardCollection { Public, Social }

	public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

	public class LeaderboardScoreData
	{
		public bool Valid;
		public PlayGamesScore[] Scores;
	}
}
