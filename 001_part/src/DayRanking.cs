using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Today's ranking of the highest day reached (Google Play Games leaderboard). The score is posted
/// and the list loaded once per opening of the ranking; RankingTabButton.HideRanking clears the flag.
/// </summary>
public class DayRanking : MonoBehaviour
{
	public UIGrid grid;
	public TotalItemUser itemUser;		// 한 줄 (복사해서 사용)

	public bool isUpdateDayScore = false;

	private readonly string leaderboardId = "leaderboard_highest_day";
	private List<GameObject> listItem = new List<GameObject>();

	public void ShowDayRankTab()
	{
		if (isUpdateDayScore)
		{
			return;
		}
		if (!Social.localUser.authenticated)
		{
			Singleton<GameServiceManager>.GetInstance.SignInGoogle(ShowDayRankTab);
			return;
		}
		isUpdateDayScore = true;

		PlayGamesPlatform.Instance.ReportScore(Singleton<StageController>.GetInstance.highestDay, leaderboardId, (bool success) => {
			PlayGamesPlatform.Instance.LoadScores(leaderboardId, LeaderboardStart.TopScores, 50, LeaderboardCollection.Public, LeaderboardTimeSpan.Daily, SetRankList);
		});
	}

	private void SetRankList(LeaderboardScoreData data)
	{
		foreach (GameObject item in listItem)
		{
			Destroy(item);
		}
		listItem.Clear();

		if (!data.Valid)
		{
			return;
		}
		foreach (PlayGamesScore score in data.Scores)
		{
			GameObject item = NGUITools.AddChild(grid.gameObject, itemUser.gameObject);
			TotalItemUser user = item.GetComponent<TotalItemUser>();
			bool isMyRank = score.userID == Social.localUser.id;

			user.SetRank(score.rank);
			user.SetScore(score.value.ToString());
			user.SetName(isMyRank ? Social.localUser.userName : score.userID);
			user.SetBGColor(isMyRank, score.rank);
			listItem.Add(item);
		}
		grid.Reposition();
	}
}
