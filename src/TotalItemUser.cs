/*
 * Fills one row of the total ranking with a rank, a score, a name, a background color and a
 * picture. The picture is loaded in two steps: a profile request for the id returns JSON, then the
 * URL read from its image entry is downloaded as a texture. The coroutine must be started with
 * StartCoroutine. If the JSON is not an object or has no "image" key, the texture stays unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class TotalItemUser : MonoBehaviour {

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
		labelRank.text = rank + Localization.Get("rank");
	}
	
	public void SetScore(string score) {
		// Expects an integer string within Int32 range; "50000" shows as 50,000 in a culture that
		// groups digits with commas.
		labelScore.text = string.Format("{0:n0}", System.Convert.ToInt32(score));
	}

	public void SetName(string name) {
		// Name
		labelName.text = name;
	}

	/// <summary>
	/// Ranks 1 to 3 override the own-row green, so only the player's rows ranked 4 or lower turn
	/// green.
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

	public IEnumerator SetImageTexture(string id) {
		string reqUrl = "https://www.googleapis.com/plus/v1/people/" + id + "?fields=image&key=YOUR_API_KEY";
		WWW www = new WWW(reqUrl);
		yield return www; 
		// Json.Deserialize yields a Dictionary for a JSON object; the "as" cast gives null for any
		// other result, and the check below then skips the image download.
		Dictionary<string, object> resultDict = Json.Deserialize(www.text) as Dictionary<string, object>;
		if (resultDict != null && resultDict.ContainsKey("image")){
			Dictionary<string, object> imageDict = resultDict["image"] as Dictionary<string, object>;
			string imageUrl = imageDict["url"].ToString();
			WWW wwwImage = new WWW(imageUrl);
			// The second yield waits for the image itself before its texture is assigned to the
			// row's picture.
			yield return wwwImage; 
			texturePicture.mainTexture = wwwImage.texture;
		}
	}
}
