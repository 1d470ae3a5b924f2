using GooglePlayGames.BasicApi;

/// <summary>Today's ranking of the highest day reached.</summary>
public class DayRanking : LeaderboardTab
{
	public bool isUpdateDayScore = false;

	public void ShowDayRankTab()
	{
		isUpdateDayScore = ShowRankTab(isUpdateDayScore, LeaderboardTimeSpan.Daily, ShowDayRankTab);
	}
}
