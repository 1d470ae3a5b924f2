/*
 * Fills one row of a ranking list with a rank, a score, a name, a background color and a profile
 * picture. The picture is fetched over the network by a coroutine, which must be started with
 * StartCoroutine. It assigns the downloaded texture once the request completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FBItemUser : MonoBehaviour {

	public UITexture texturePicture;
	public UILabel labelRank;
	public UILabel labelScore;
	public UILabel labelName;
	public UISprite spriteBG;

	private Color defaultColor = new Color32(184, 184, 184, 255);
	private Color myRankColor = new Color32(0, 255, 0, 255);
	private Color rank1Color = new Color32(236, 116, 116, 255); 	// Red
	private Color rank2Color = new Color32(  0, 200, 255, 255); 	// Blue
	private Color rank3Color = new Color32(255, 255, 0  , 255); 	// Yellow

	public void SetRank(int rank) {
		// The rank number is placed before the localized suffix, so rank 3 shows as "3" followed
		// by the "rank" entry.
		labelRank.text = rank + Localization.Get("rank");
	}
	
	public void SetScore(string score) {
		// The score must be an integer string within Int32 range; "1234567" shows as 1,234,567
		// when the current culture groups digits with commas.
		labelScore.text = string.Format("{0:n0}", System.Convert.ToInt32(score));
	}

	public void SetName(string name) {
		// Name
		labelName.text = name;
	}

	/// <summary>
	/// Ranks 1 to 3 always get their fixed colors, even on the player's own row, so a player ranked
	/// 2 gets blue rather than green.
	/// </summary>
	public void SetBGColor(bool isMyRank, int rank) {
		if (rank == 1) {	
			spriteBG.color = rank1Color;
		} else if (rank == 2) {
			spriteBG.color = rank2Color;
		} else if (rank == 3) {
			spriteBG.color = rank3Color;
		} else {
			spriteBG.color = (isMyRank) ? myRankColor : defaultColor;
		}
	}

	public IEnumerator SetImageLoadUrl(string id) {
		string pictureUrl = "https://graph.facebook.com/" + id + "/picture?width=100&height=100";
		WWW www = new WWW(pictureUrl);
		yield return www;
		texturePicture.mainTexture = www.texture;
	}
}
