/*
 * Wraps the Facebook Graph calls for the player's name, picture, friends and score. Each read runs
 * asynchronously and writes into the given label, texture or friendsList only when its request has
 * no error, so a failed read leaves the old value.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using MiniJSON;

/// <summary>
/// Facebook login, the player's name and picture, friends and the score posted for the friends'
/// ranking (FBRanking).
/// </summary>
public class FacebookManager : Singleton<FacebookManager>
{
	// 친구 목록 (id, name)
	public List<object> friendsList = new List<object>();

	void Awake()
	{
		FB.Init(null);
	}

	public void FBlogin()
	{
		FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, null);
	}

	public void FBLogout()
	{
		FB.LogOut();
	}

	public void SetScores(int score)
	{
		Dictionary<string, string> scoreData = new Dictionary<string, string>();
		// The day is sent as decimal text, so day 42 posts "42"; the request has no callback.
		scoreData.Add("score", score.ToString());
		FB.API("/me/scores", HttpMethod.POST, null, scoreData);
	}

	public void SetMyFacebookName(UILabel label)
	{
		FB.API("/me?fields=name", HttpMethod.GET, (FBResult result) => {
			if (result.Error == null)
			{
				Dictionary<string, object> resultDict = Json.Deserialize(result.Text) as Dictionary<string, object>;
				label.text = resultDict["name"].ToString();
			}
		});
	}

	public void SetTextureFBPic(UITexture texture)
	{
		FB.API("/me/picture?type=square&width=100&height=100", HttpMethod.GET, (FBResult result) => {
			if (result.Error == null)
			{
				texture.mainTexture = result.Texture;
			}
		});
	}

	public void GetFriendsInfo()
	{
		FB.API("/me/friends", HttpMethod.GET, (FBResult result) => {
			if (result.Error == null)
			{
				Dictionary<string, object> resultDict = Json.Deserialize(result.Text) as Dictionary<string, object>;
				// The whole list is replaced by the reply's "data" array, so a failed request
				// keeps the previous list.
				friendsList = (List<object>)resultDict["data"];
			}
		});
	}
}
