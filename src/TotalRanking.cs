using GooglePlayGames.BasicApi;

/// <summary>The all-time ranking of the highest day reached.</summary>
public class TotalRanking : LeaderboardTab
{
	public bool isUpdateTotalScore = false;

	public void ShowTotalRankTab()
	{
		isUpdateTotalScore = ShowRankTab(isUpdateTotalScore, LeaderboardTimeSpan.AllTime, ShowTotalRankTab);
	}
}
