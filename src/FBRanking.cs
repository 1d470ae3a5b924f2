/*
 * Posts the highest day through FacebookManager.SetScores, then requests the app's score list and
 * rebuilds the grid from it, with one copy of itemUser per entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using MiniJSON;

/// <summary>
/// Facebook friends' ranking of the highest day reached. The score is posted and the list loaded
/// once per opening of the ranking; RankingTabButton.HideRanking clears the flag.
/// </summary>
public class FBRanking : MonoBehaviour
{
	public UIGrid grid;
	public FBItemUser itemUser;		// 한 줄 (복사해서 사용)

	public bool isUpdateScore = false;

	private List<GameObject> listItem = new List<GameObject>();

	public void ShowFBRankTab()
	{
		if (!FB.IsLoggedIn)
		{
			Singleton<FacebookManager>.GetInstance.FBlogin();
		}
		// The login request does not wait for the player, so IsLoggedIn is checked again here;
		// while it is false nothing is posted and the flag stays false, so a later call tries
		// again.
		if (isUpdateScore || !FB.IsLoggedIn)
		{
			return;
		}
		isUpdateScore = true;

		Singleton<FacebookManager>.GetInstance.SetScores(Singleton<StageController>.GetInstance.highestDay);
		FB.API("/app/scores?fields=score,user", HttpMethod.GET, SetRankList);
	}

	private void SetRankList(FBResult result)
	{
		// Old rows are destroyed before the error check, so a failed request leaves the grid
		// empty.
		foreach (GameObject item in listItem)
		{
			Destroy(item);
		}
		listItem.Clear();

		if (result.Error != null)
		{
			return;
		}
		Dictionary<string, object> resultDict = Json.Deserialize(result.Text) as Dictionary<string, object>;
		List<object> scoreList = (List<object>)resultDict["data"];

		for (int i = 0; i < scoreList.Count; i++)
		{
			Dictionary<string, object> scoreDict = (Dictionary<string, object>)scoreList[i];
			Dictionary<string, object> userDict = (Dictionary<string, object>)scoreDict["user"];
			GameObject item = NGUITools.AddChild(grid.gameObject, itemUser.gameObject);
			FBItemUser user = item.GetComponent<FBItemUser>();
			bool isMyRank = userDict["id"].ToString() == FB.LocalUserId;

			// The rank is the entry's position in the returned data, so the first entry shows 1.
			user.SetRank(i + 1);
			user.SetScore(scoreDict["score"].ToString());
			user.SetName(userDict["name"].ToString());
			user.SetBGColor(isMyRank, i + 1);
			listItem.Add(item);
		}
		grid.Reposition();
	}
}
