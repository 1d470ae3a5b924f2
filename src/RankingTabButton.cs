/*
 * Switches among the day, total and friend ranking panels. Each click handler disables the clicked
 * tab's collider so that tab cannot be clicked again, re-enables the other two, gives the active
 * tab the "btn3" sprite and shows only its panel. It then asks the matching ranking component to
 * fill that panel. DayRanking, TotalRanking and FBRanking must all be on this same GameObject,
 * because GetComponent is called on it here.
 */
using UnityEngine;
using MiniJSON;

public class RankingTabButton : MonoBehaviour {

	public UISprite spriteTab;
	public UISprite spriteTab0;
	public UISprite spriteTab1;

	public BoxCollider dayTabButton;
	public BoxCollider totalTabButton;
	public BoxCollider friendTabButton;

	// Tabs
	public GameObject dayRankUI;
	public GameObject totalRankUI;
	public GameObject friendRankUI;

	public void OnClickTabDayRank() {
		// Day Rank

		dayTabButton.enabled = false;
		totalTabButton.enabled = true;
		friendTabButton.enabled = true;

		// spriteTab belongs to the day tab, spriteTab0 to the total tab and spriteTab1 to the
		// friend tab, in every handler.
		spriteTab.spriteName = "btn3";
		spriteTab0.spriteName = "btn1";
		spriteTab1.spriteName = "btn1";

		dayRankUI.SetActive(true);
		totalRankUI.SetActive(false);
		friendRankUI.SetActive(false);

		// The panel is activated before this call, so the ranking component fills a panel that is
		// already visible.
		gameObject.GetComponent<DayRanking>().ShowDayRankTab();
	}

	public void OnClickTabTotalRank() {
		// Sum Rank

		dayTabButton.enabled = true;
		totalTabButton.enabled = false;
		friendTabButton.enabled = true;

		spriteTab.spriteName = "btn1";
		spriteTab0.spriteName = "btn3";
		spriteTab1.spriteName = "btn1";
		
		dayRankUI.SetActive(false);
		totalRankUI.SetActive(true);
		friendRankUI.SetActive(false);

		gameObject.GetComponent<TotalRanking>().ShowTotalRankTab();
	}

	public void OnClickTabFriendRank() {
		// Friend Rank
		
		dayTabButton.enabled = true;
		totalTabButton.enabled = true;
		friendTabButton.enabled = false;
		
		spriteTab.spriteName = "btn1";
		spriteTab0.spriteName = "btn1";
		spriteTab1.spriteName = "btn3";
		
		dayRankUI.SetActive(false);
		totalRankUI.SetActive(false);
		friendRankUI.SetActive(true);
		
		gameObject.GetComponent<FBRanking>().ShowFBRankTab();
	}

	/// <summary>
	/// Clears the update flag on all three ranking components, whichever tab is currently open.
	/// </summary>
	public void HideRanking() {
		gameObject.GetComponent<DayRanking>().isUpdateDayScore = false;
		gameObject.GetComponent<TotalRanking>().isUpdateTotalScore = false;
		gameObject.GetComponent<FBRanking>().isUpdateScore = false;
	}
}
