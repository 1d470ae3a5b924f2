// TestFacebook: the Facebook test panel (TestFacebookUI), a test scene that no player screen loads
// (`scene:TestFacebook`): one button per handler, and the FacebookManager that it forwards to.
// Its name and friends labels and its picture are the blank children the scene wiring makes.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterTestFacebook()
	{
		Engine.RegisterScene("TestFacebook", () =>
		{
			Obj("FacebookManager", null, typeof(FacebookManager));
			TestFacebookUI panel = Add<TestFacebookUI>("TestFacebookUI", Obj("UI Root", null, typeof(UIRoot)).transform);
			foreach (string h in new[] { "FBLogin", "FBLogout", "UpdateScore", "GetMyName", "GetMyPicture", "GetFriendsList" })
				Button(Obj("Button_" + h, panel.transform), panel, "OnClick" + h);
		});
	}
}
