using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// A ranking tab of the highest day reached (Google Play Games leaderboard), shared by DayRanking
/// and TotalRanking. The score is posted and the list loaded once per opening of the ranking;
/// RankingTabButton.HideRanking clears the tab's flag.
/// </summary>
public class LeaderboardTab : MonoBehaviour
{
	public UIGrid grid;
	public TotalItemUser itemUser;		// 한 줄 (복사해서 사용)

	private readonly string leaderboardId = "leaderboard_highest_day";
	private List<GameObject> listItem = new List<GameObject>();

	/// <summary>Returns the tab's new "updated" flag.</summary>
	protected bool ShowRankTab(bool isUpdated, LeaderboardTimeSpan timeSpan, System.Action retry)
	{
		if (isUpdated)
		{
			return true;
		}
		if (!Social.localUser.authenticated)
		{
			Singleton<GameServiceManager>.GetInstance.SignInGoogle(retry);
			return false;
		}

		PlayGamesPlatform.Instance.ReportScore(Singleton<StageController>.GetInstance.highestDay, leaderboardId, (bool success) => {
			PlayGamesPlatform.Instance.LoadScores(leaderboardId, LeaderboardStart.TopScores, 50, LeaderboardCollection.Public, timeSpan, SetRankList);
		});
		return true;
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
