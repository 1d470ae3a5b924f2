/*
 * Test buttons that forward straight to FacebookManager: log in or out, post a fixed score of 88,
 * fill the name label or picture texture, and request the friend list.
 */
using UnityEngine;

public class TestFacebookUI : MonoBehaviour {

	public UILabel labelMyName;

	public UILabel labelFriends;

	public UITexture textureMyPic;

	private FacebookManager fbManager;

	private void Awake () {
		fbManager = FacebookManager.GetInstance;
	}

	public void OnClickFBLogin() {
		fbManager.FBlogin();
	}

	public void OnClickFBLogout() {
		fbManager.FBLogout();
	}

	public void OnClickUpdateScore() {
		fbManager.SetScores(88);
	}

	public void OnClickGetMyName() {
		fbManager.SetMyFacebookName(labelMyName);
	}

	public void OnClickGetMyPicture() {
		fbManager.SetTextureFBPic(textureMyPic);
	}

	public void OnClickGetFriendsList() {
		fbManager.GetFriendsInfo();
	}
}
