/*
 * Runs the launch version gate, mailbox, notice banners, coupon, rankings, social login panel,
 * settings, cloud save and achievements as a returning player would. Server content comes from a
 * title-data JSON file named by PLAYFAB_TITLE_DATA, names and friends from FB_ variables, and
 * leaderboard rows from files in the gpgs folder, each variable scoped by Env so later tests get
 * the old value back. Many tests call Engine.Quit to flush the save, then read it with ReadSave or
 * change it with WriteSave before a fresh Start, so state crosses the restart through PlayerPrefs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The server-fed and social jobs (JOBS F28-F34, F39) on the stand-ins, run from the host as a player.</summary>
public class ServiceTests : GameRun
{

	/// <summary>Sets an environment variable for the test's duration; Dispose puts the old value back.</summary>
	sealed class Env : IDisposable
	{
		/// <summary>
		/// old holds the variable's earlier value, null when it was unset; Dispose writes that
		/// back, and writing null removes the variable.
		/// </summary>
		readonly string name, old;
		public Env(string name, string value) { this.name = name; old = Environment.GetEnvironmentVariable(name); Environment.SetEnvironmentVariable(name, value); }
		public void Dispose() { Environment.SetEnvironmentVariable(name, old); }
	}

	/// <summary>Title data with the given "loginInfo" JSON body, in a file of the test's own folder.</summary>
	Env TitleData(string loginInfo)
	{
		// GameRun names the prefs folder but does not create it, so it is made here before the
		// file is written.
		Directory.CreateDirectory(prefsDir);
		string path = Path.Combine(prefsDir, "titledata.json");
		// The body is wrapped in a loginInfo object, e.g. passing "ver":14 writes
		// {"loginInfo":{"ver":14}}.
		File.WriteAllText(path, "{\"loginInfo\":{" + loginInfo + "}}");
		return new Env("PLAYFAB_TITLE_DATA", path);
	}

	/// <summary>
	/// The quoted slashes keep the separator a slash whatever the current culture uses, e.g. 2
	/// gives the day after tomorrow as yyyy/MM/dd.
	/// </summary>
	static string Day(int fromToday) { return DateTime.Now.AddDays(fromToday).ToString("yyyy'/'MM'/'dd"); }

	/// <summary>A returning player's launch (prologue and tutorial done), up to the day's notice.</summary>
	void Launch(params string[] more)
	{
		// Both skip flags make this a returning player's launch; unlike ToBattle it stops before
		// confirming the notice, so the test can see which dialog comes up first.
		PlayerPrefs.SetInt("prologueSkip", 1);
		PlayerPrefs.SetInt("battleTutoSkip", 1);
		Start("frames:300");
		Steps(more);
	}

	/// <summary>
	/// Gathers every mailbox row in the scene so the tests can count the rows and read their
	/// titles.
	/// </summary>
	static ItemPost[] Rows() { return UnityEngine.Object.FindObjectsOfType(typeof(ItemPost)).Cast<ItemPost>().ToArray(); }

	[Theory]
	[InlineData(15, "dialog_update")]
	[InlineData(0, "dialog_serverCheck")]
	[InlineData(14, "dialog_notice")]
	public void VersionGateStopsOnANewerOrZeroServerVersionAndKeepsTheSave(int ver, string shown)
	{
		// The first launch gives a save with 7 diamonds; the quit writes it out before the title
		// data for this case is put in place.
		ToBattle();
		Player.AddDiamond(7);
		Engine.Quit();
		// Versions 15 and 0 must stop at the update or server-check dialog while 14 reaches the
		// notice; each case needs that dialog to be the only one open.
		using (TitleData("\"ver\":" + ver + ",\"notice\":[],\"post\":[]"))
		{
			Launch();
			Assert.Equal(new[] { shown }, Dialogs.dialogList.Select(d => d.name));
			// Only the newer-version dialog has a store button, and pressing yes must open the
			// store page.
			if (ver > 14)
			{
				Steps("touch:0,0:Button_YES", "release");
				Assert.Equal(new[] { "market://details?id=com.examplestudio.games.zombie" }, Engine.OpenedURLs);
			}
			// A quit at the gate keeps the save as it was.
			Engine.Quit();
			// The save still holds the 7 diamonds, stored as a string.
			Assert.Equal("7", ReadSave().stageData.diamond);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MailboxListsTitleDataPostsByDayClaimsCreditTheWalletAndTheReadListIsSaved()
	{
		// A template for one post: the doubled braces stay literal JSON braces in string.Format
		// while fields 0 to 6 are filled.
		string post = "{{\"id\":{0},\"isDaily\":{1},\"postType\":\"{2}\",\"count\":{3},\"title\":\"{4}\",\"message\":\"m\",\"startDay\":\"{5}\",\"expireDay\":\"{6}\"}}";
		// One current post, one daily post ending today, one that expired yesterday and one
		// starting in two days; only the first two may be listed.
		string posts = string.Join(",",
			string.Format(post, 1, "false", "dia", 50, "Welcome", Day(-3), Day(7)),
			string.Format(post, 2, "true", "gold", 1000, "Daily", Day(-3), Day(0)),
			string.Format(post, 3, "false", "dia", 999, "Expired", Day(-9), Day(-1)),
			string.Format(post, 4, "false", "dia", 999, "Later", Day(2), Day(9)));
		using (TitleData("\"ver\":14,\"notice\":[],\"post\":[" + posts + "]"))
		{
			ToBattle();
			BigNumbers.BigNumber gold = Player.gold;
			Steps("call:TopUIController.OnClickPost", "frames:2");
			ItemPost[] rows = Rows();
			Assert.Equal(new[] { "Welcome", "Daily" }, rows.Select(r => r.titleLabel.text));

			// #2 picks the second row's get button, the daily gold post: claiming it adds 1000
			// gold and removes its row.
			Steps("touch:0,0:ItemPost(Clone)/Button_get#2", "release", "frames:30");
			Assert.Equal((gold + 1000).ToIntString(), Player.gold.ToIntString());
			Assert.Equal("Welcome", Rows().Single().titleLabel.text);
			// Claim-all takes the remaining 50-diamond post; the exact 50 relies on the save
			// holding no diamonds before.
			Steps("call:PostManager.OnClickAllGetButton", "frames:30");
			Assert.Equal("50", Player.diamond.ToIntString());
			Assert.Empty(Rows());

			// Reopening the box shows no rows, so claimed posts stay gone; after the quit, ids 1
			// and 2 must be in the saved read list.
			Steps("call:DialogManager.DisablePostBox", "call:TopUIController.OnClickPost", "frames:2");
			Assert.Empty(Rows());
			Engine.Quit();
			Assert.Equal(new[] { 1, 2 }, ReadSave().stageData.readPostList.Keys.OrderBy(k => k));
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MailboxBadgeLightsForACurrentPostNotForOneStartingInALaterYear()
	{
		// The template stops at startDay's value so each launch can set its own start and expiry.
		string post = "{\"id\":1,\"isDaily\":false,\"postType\":\"dia\",\"count\":1,\"title\":\"t\",\"message\":\"m\",\"startDay\":\"";
		// A post starting 400 days ahead, over a year out, must leave the badge off; the next
		// launch starts it today and lights it.
		using (TitleData("\"ver\":14,\"notice\":[],\"post\":[" + post + Day(400) + "\",\"expireDay\":\"" + Day(500) + "\"}]"))
			ToBattle();
		Assert.False(Singleton<PostManager>.GetInstance.newIcon.gameObject.activeSelf);
		using (TitleData("\"ver\":14,\"notice\":[],\"post\":[" + post + Day(0) + "\",\"expireDay\":\"" + Day(500) + "\"}]"))
			Start("frames:300");
		Assert.True(Singleton<PostManager>.GetInstance.newIcon.gameObject.activeSelf);
	}

	[Fact]
	public void MailboxDaysReadOnADeviceWhoseDatesUseDots()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// This culture writes dates with dots; the launch must still read the mailbox days and go
		// on to spawn zombies.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			ToBattle();
		}
		finally
		{
			// Restored in finally so a failure during the launch cannot leave the culture changed
			// for later tests.
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Empty(Engine.Errors);
		Assert.True(Stage.zombieSpawnCount > 0);
	}

	[Fact]
	public void NoticeBannersLoadTheirImageOpenTheirLinkAndThePopupCanWaitTillTomorrow()
	{
		// A 64x32 PNG's signature and header are enough for the texture's size.
		string image = Path.Combine(prefsDir, "banner.png");
		Directory.CreateDirectory(prefsDir);
		byte[] png = new byte[33];
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 64, 0, 0, 0, 32, 8, 2 }.CopyTo(png, 0);
		File.WriteAllBytes(image, png);
		// The banner's url is the local image as a file URI; its link is what a click on the
		// banner must open.
		using (TitleData("\"ver\":14,\"post\":[],\"notice\":[{\"url\":\"" + new Uri(image).AbsoluteUri + "\",\"link\":\"https://example.com/event\"}]"))
		{
			Launch("frames:2");
			Assert.True(Dialogs.dialog_notice.activeSelf);
			NoticeManager notice = Singleton<NoticeManager>.GetInstance;
			UITexture banner = notice.tableBanner.GetComponentInChildren<UITexture>();
			Assert.Equal(64, banner.mainTexture.width);
			UICamera.Click(banner.gameObject);
			Assert.Equal(new[] { "https://example.com/event" }, Engine.OpenedURLs);

			// Ticking the check box before confirming makes the next launch on the same day skip
			// the notice and go straight to spawning.
			Steps("touch:0,0:Check", "release", "call:NoticeManager.OnClickConfrim");
			Engine.Quit();
			Launch();
			Assert.False(Dialogs.dialog_notice.activeSelf);
			Assert.True(Singleton<StageController>.GetInstance.zombieSpawnCount > 0);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CouponCodeComesFromTheCouponServerAndIsKept()
	{
		ToBattle();
		Engine.Quit();
		AllData d = ReadSave();
		// The save is changed between quit and Start, so the new launch reads highestDay at
		// ConfigGame.eventDay.
		d.stageData.highestDay = ConfigGame.eventDay;
		WriteSave(d);
		Start("frames:300", "call:NoticeManager.OnClickConfrim", "frames:2");

		// No answer (the server is down): no code and no dialog but an error notice; the player may try again.
		Steps("call:TopUIController.OnClickEventButton", "frames:3");
		Assert.Equal("", Player.couponCode);
		Assert.False(Dialogs.dialog_coupon.activeSelf);
		Assert.Equal("Error", Dialogs.notiMSG.text);

		// Started only for the second press and stopped in finally, so a failing step cannot leave
		// it running.
		GameServer.CouponServer server = GameServer.CouponServer.Start();
		try
		{
			Steps("call:TopUIController.OnClickEventButton", "frames:3");
		}
		finally
		{
			server.Stop();
		}
		Coupon coupon = Singleton<Coupon>.GetInstance;
		// The 16-character code is shown across four labels; joined in order they must give it
		// back whole.
		Assert.Equal(16, Player.couponCode.Length);
		Assert.Equal(Player.couponCode, coupon.labelCode0.text + coupon.labelCode1.text + coupon.labelCode2.text + coupon.labelCode3.text);
		Assert.True(Dialogs.dialog_coupon.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CouponPopup"));
		Steps("touch:0,0:Button_couponOk", "release");
		Assert.False(Dialogs.dialog_coupon.activeSelf);
		Engine.Quit();
		Assert.Equal(Player.couponCode, ReadSave().stageData.couponCode);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RankingTabsListTheirRows()
	{
		Directory.CreateDirectory(Path.Combine(prefsDir, "gpgs"));
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		// Each line holds a name, a score and today's date as yyyy-MM-dd, in the gpgs folder that
		// GameRun sets as the saved-games path.
		File.WriteAllLines(Path.Combine(prefsDir, "gpgs", "leaderboard_highest_day.txt"), new[] { "Bob 40 " + today, "Ann 120 " + today });
		using (new Env("FB_FRIENDS", "Bob:40,Ann:120"))
		{
			ToBattle();
			Steps("call:TopUIController.OnClickRank");
			RankingTabButton tabs = UnityEngine.Object.FindObjectOfType<RankingTabButton>();
			Func<GameObject, string[]> board = ui => ui.GetComponentsInChildren<TotalItemUser>().Select(u => u.labelRank.text + " " + u.labelName.text + " " + u.labelScore.text).ToArray();
			// Rows run from the highest score down, the local player last with a score of 1; the
			// friends tab below names that player Player.
			string[] rows = { "1rank Ann 120", "2rank Bob 40", "3rank LocalPlayer 1" };
			Assert.Equal(rows, board(tabs.dayRankUI));

			Steps("touch:0,0:Tab_total", "release");
			Assert.Equal(rows, board(tabs.totalRankUI));

			Steps("touch:0,0:Tab_friend", "release");
			Assert.Equal(new[] { "1rank Ann 120", "2rank Bob 40", "3rank Player 1" }, tabs.friendRankUI.GetComponentsInChildren<FBItemUser>().Select(u => u.labelRank.text + " " + u.labelName.text + " " + u.labelScore.text));
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FacebookTestPanelShowsTheNameOnlyWhileLoggedInAndFillsTheFriendsList()
	{
		using (new Env("FB_USER_NAME", "Kim"))
		using (new Env("FB_FRIENDS", "Bob:40,Ann:120"))
		{
			// Login, logout, then asking for the name must leave the label empty; after a fresh
			// login the name comes from FB_USER_NAME.
			Start("scene:TestFacebook", "touch:0,0:Button_FBLogin", "release", "touch:0,0:Button_FBLogout", "release", "touch:0,0:Button_GetMyName", "release");
			TestFacebookUI panel = UnityEngine.Object.FindObjectOfType<TestFacebookUI>();
			Assert.True(string.IsNullOrEmpty(panel.labelMyName.text));

			Steps("touch:0,0:Button_FBLogin", "release", "touch:0,0:Button_GetMyName", "release", "touch:0,0:Button_GetFriendsList", "release");
			Assert.Equal("Kim", panel.labelMyName.text);
			// Each friend entry is a dictionary with a name key; the names are sorted so the list
			// order does not matter.
			Assert.Equal(new[] { "Ann", "Bob" }, Singleton<FacebookManager>.GetInstance.friendsList.Select(f => (string)((System.Collections.Generic.Dictionary<string, object>)f)["name"]).OrderBy(n => n));
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SettingsTogglesSurviveARestartLanguageAndLinks()
	{
		ToBattle();
		SoundManager sound = Singleton<SoundManager>.GetInstance;
		Assert.Equal("bgm_destroide", sound.bgmSource.clip.name);
		Steps("call:TopUIController.OnClickSettings", "touch:0,0:Music/Button_on", "release", "touch:0,0:SFX/Button_on", "release",
			"touch:0,0:Push/Button_on", "release");
		// The battle music that is loaded (as the prologue's end puts it on) stays paused while muted.
		Steps("call:SoundManager.PlayBGM:bgm_destroide");
		Assert.False(sound.bgmSource.isPlaying);
		// The chosen language is stored under LanguageSelection.
		Steps("touch:0,0:Button_language", "release", "touch:0,0:Button_korean", "release");
		Assert.Equal("Korean", Localization.language);
		Assert.Equal("Korean", PlayerPrefs.GetString("LanguageSelection"));
		// Changed back in memory only; after the restart Korean must come back from the saved
		// choice.
		Localization.language = "English";
		Steps("touch:0,0:Button_rate", "release", "touch:0,0:Button_fanPage", "release");
		Assert.Equal(new[] { "market://details?id=com.example.games.zombie", "https://www.facebook.com/example.studio/" }, Engine.OpenedURLs);

		Engine.Quit();
		Start("frames:300", "call:NoticeManager.OnClickConfrim", "call:TopUIController.OnClickSettings");
		Assert.Equal("Korean", Localization.language);
		sound = Singleton<SoundManager>.GetInstance;
		// Muted from the start: no music was put on, and the settings button made no sound.
		Assert.Null(sound.bgmSource.clip);
		Assert.Null(sound.sfxSource.lastOneShot);
		SettingsManager settings = UnityEngine.Object.FindObjectOfType<SettingsManager>();
		Assert.True(settings.buttonMusicOff.activeSelf && settings.buttonSFXOff.activeSelf && settings.buttonPushOff.activeSelf);
		Assert.False(settings.buttonMusicOn.activeSelf || settings.buttonSFXOn.activeSelf || settings.buttonPushOn.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstLaunchTakesTheSystemLanguage()
	{
		// Set before the first launch, when no language is saved, and reset right after so later
		// tests see English.
		Engine.SystemLanguage = SystemLanguage.German;
		Start("frames:1");
		Engine.SystemLanguage = SystemLanguage.English;
		Assert.Equal("German", Localization.language);
	}

	[Fact]
	public void CloudUploadThenDownloadBringsTheSaveBack()
	{
		// Points cloud saves at a folder of their own, replacing the gpgs path set by GameRun for
		// this test.
		using (new Env("GPGS_SAVED_GAMES", Path.Combine(prefsDir, "cloud")))
		{
			ToBattle();
			Player.AddDiamond(30);
			Steps("call:TopUIController.OnClickSettings", "touch:0,0:Button_cloud", "release", "touch:0,0:Button_upload", "release",
				"touch:0,0:Button_yesUpload", "release");
			SettingsManager settings = UnityEngine.Object.FindObjectOfType<SettingsManager>();
			Assert.Equal("cloud_save_success", settings.labelMessage.text);

			// Diamonds added after the upload make 130 locally, so reading 30 in the download
			// dialog and after the reload shows the cloud copy replaced the local save.
			Player.AddDiamond(100);
			Steps("touch:0,0:Button_ok", "release", "touch:0,0:Button_download", "release");
			Assert.Equal("30", settings.labelDia.text);
			Steps("touch:0,0:Button_yesDownload", "release", "frames:300", "call:NoticeManager.OnClickConfrim", "frames:2");
			Assert.Equal("30", Player.diamond.ToIntString());
		}
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Runs frames until the condition holds (at most about a minute of play).</summary>
	void Until(Func<bool> done)
	{
		// At most 60 rounds of 30 frames, 1800 in all; it stops early once done holds and returns
		// quietly if it never does, leaving the next assertion to fail.
		for (int i = 0; i < 60 && !done(); i++)
			Steps("frames:30");
	}

	[Fact]
	public void PlayAchievementsOnAGunnerUnlockAndADayClearThenTheRateUsPromptAfterTheBossKill()
	{
		ToBattle();
		Engine.Quit();
		// Day 15's boss wave with strong gunners, Dr. Dan not yet bought.
		AllData d = ReadSave();
		// The save is set to day 15's last wave with 60 spawned and 60 killed, that day's spawn
		// list rebuilt, no zombies left on the stage, a million gold and gunners 1 to 4 at level
		// 60.
		d.stageData.day = d.stageData.highestDay = 15;
		d.stageData.currentWave = 3;
		d.stageData.zombieSpawnCount = d.stageData.killZombieCount = 60;
		d.stageData.listSpawnSeq = Singleton<StageController>.GetInstance._stageInfo.GetZombieList(15);
		d.stageData.listStageZombie.Clear();
		d.stageData.gold = "1000000";
		for (int i = 1; i < 5; i++)
			d.gunnerData.gunnerSaveArr[i].level = 60;
		WriteSave(d);
		// Buying gunner 1 through the character tab must unlock the SummonDrdan achievement alone.
		Start("frames:300", "call:NoticeManager.OnClickConfrim", "frames:2", "touch:360,100:Sprite_CharacterTab", "release", "frames:60",
			"call:GunnerUpgrade.OnClickButtonEvent:1", "frames:2", "touch:360,100:Sprite_close", "release");
		Assert.Equal(new[] { "SummonDrdan" }, PlayGamesPlatform.Instance.UnlockedAchievements);

		// Clearing the boss wave shows the boss-kill dialog and adds the day-15 clear achievement;
		// confirming it brings up the rating prompt, whose review button opens the store.
		Until(() => Dialogs.dialog_bossKill.activeSelf);
		Assert.Equal(new[] { "SummonDrdan", "SuccessClearDay15" }, PlayGamesPlatform.Instance.UnlockedAchievements);
		Until(() => GameObject.Find("BossKill_Confirm") != null);
		Steps("touch:0,0:BossKill_Confirm", "release");
		Assert.True(Dialogs.dialog_Assess.activeSelf);
		Steps("touch:0,0:Button_review", "release");
		Assert.False(Dialogs.dialog_Assess.activeSelf);
		Assert.Equal(new[] { "market://details?id=com.example.games.zombie" }, Engine.OpenedURLs);
		Assert.Empty(Engine.Errors);
	}
}
