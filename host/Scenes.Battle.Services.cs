// Battle_UI, the server-fed and social jobs (JOBS F28-F34): the update and server-check dialogs'
// buttons, the mailbox (PostManager, the ItemPost row template), the notice banners, the coupon
// dialog, the ranking dialog under its tab object (RankingTabButton with the day, total and
// Facebook tabs), the settings dialog (SettingsManager: toggles, language, cloud, links) and the
// rate-us dialog; the top bar's buttons that open them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Needs TopUI, Managers (with PostManager and PostUtil) and NoticeManager to exist already
	/// under ui. Transform.Find returns null for a missing child, so the GetComponent call on that
	/// result would throw.
	/// </summary>
	static partial void BattleUIServices(Transform ui, DialogManager dm)
	{
		// The four top-bar buttons are made here, and later steps find Button_post among them by
		// name.
		TopUIController top = ui.Find("TopUI").GetComponent<TopUIController>();
		Button(Obj("Button_settings", top.transform), top, "OnClickSettings");
		Button(Obj("Button_rank", top.transform), top, "OnClickRank");
		Button(Obj("Button_post", top.transform), top, "OnClickPost");
		Button(Obj("Button_event", top.transform), top, "OnClickEventButton");

		// ---- version gate: DialogManager.EnableUpdate wires the YES button itself ----
		Obj("Button_YES", dm.dialog_update.transform, typeof(UIEventTrigger), typeof(BoxCollider));
		// The target is whichever UpdateVersionManager the loaded scenes hold at this point,
		// looked up by type rather than by path.
		Button(Obj("Button_serverCheck", dm.dialog_serverCheck.transform), Object.FindObjectOfType<UpdateVersionManager>(), "OnClickServerCheck");

		// ---- mailbox: the rows are copies of the ItemPost template, each with its get button ----
		// (Unity points a copied button at its own row; the stand-in's copy keeps the template's
		// target, so the touched button finds its row.)
		Engine.RegisterPrefab("UI/ItemPost", r =>
		{
			// Runs once for each ItemPost copy, so every row gets its own get button and collider.
			UIButton get = Obj("Button_get", r.transform, typeof(BoxCollider), typeof(UIButton)).GetComponent<UIButton>();
			// The handler resolves its row only when clicked: UIButton.current is the button being
			// pressed, and GetComponentInParent walks up from it to the ItemPost that holds it.
			get.onClick.Add(new EventDelegate(() => UIButton.current.GetComponentInParent<ItemPost>().OnClickGetButton()));
			// The row keeps a reference to its get button's collider in col.
			r.GetComponent<ItemPost>().col = get.GetComponent<BoxCollider>();
		});
		PostManager pm = ui.Find("Managers").GetComponent<PostManager>();
		Transform post = dm.dialog_postPanel.transform;
		pm.postUtil = pm.GetComponent<PostUtil>();
		pm.gridPost = Add<UIGrid>("Grid_post", post);
		// Loaded after the builder for the same path was registered above, so the template the
		// rows are copied from already carries the get button.
		pm.postPrefab = (GameObject)Resources.Load("UI/ItemPost");
		// Placed under Button_post, which was created by the top-bar step above; if that step were
		// moved below this line, Find would return null.
		pm.newIcon = Add<UISprite>("NewPost", top.transform.Find("Button_post"));
		pm.postNothing = Obj("PostNothing", post);
		// btnCollider is the BoxCollider found on the object of the UIButton that Button returns
		// for get-all.
		pm.btnCollider = Button(Obj("Button_getAll", post), pm, "OnClickAllGetButton").GetComponent<BoxCollider>();
		Button(Obj("Button_closePost", post), dm, "DisablePostBox");

		// ---- notices: banners (texture + click) in the notice dialog's table ----
		NoticeManager nm = ui.Find("NoticeManager").GetComponent<NoticeManager>();
		// Each banner copy carries a UITexture and a UIEventTrigger. As with the posts, the
		// template is loaded only after this registration.
		Engine.RegisterPrefab("UI/NoticeBanner", b => { b.AddComponent<UITexture>(); b.AddComponent<UIEventTrigger>(); });
		nm.bannerPrefab = (GameObject)Resources.Load("UI/NoticeBanner");
		nm.tableBanner = Add<UITable>("Table_banner", dm.dialog_notice.transform);
		Button(Obj("Button_confirm", dm.dialog_notice.transform), nm, "OnClickConfrim");

		// ---- coupon: Coupon stays on, its panel is the coupon dialog ----
		Coupon coupon = Add<Coupon>("Coupon", dm.transform);
		Transform cp = dm.dialog_coupon.transform;
		// The existing coupon dialog object serves as the coupon's panel, and the tween and four
		// code labels are made inside it.
		coupon.couponPanel = dm.dialog_coupon;
		coupon.bgScaleTweenr = Add<TweenScale>("BG", cp);
		coupon.labelCode0 = Add<UILabel>("Label_code0", cp);
		coupon.labelCode1 = Add<UILabel>("Label_code1", cp);
		coupon.labelCode2 = Add<UILabel>("Label_code2", cp);
		coupon.labelCode3 = Add<UILabel>("Label_code3", cp);
		Button(Obj("Button_couponOk", cp), coupon, "OnClickOk");

		// ---- ranking: the dialog sits under the tab object (DialogManager.EnableRanking reads its parent) ----
		GameObject ranking = Obj("Ranking", dm.transform, typeof(RankingTabButton), typeof(DayRanking), typeof(TotalRanking), typeof(FBRanking));
		// With worldPositionStays false, the dialog keeps its local position, rotation and scale
		// under its new parent.
		dm.dialog_ranking.transform.SetParent(ranking.transform, false);
		Transform rk = dm.dialog_ranking.transform;
		RankingTabButton tabs = ranking.GetComponent<RankingTabButton>();
		// For each tab, the collider is taken from the object Button wired, and the matching
		// UISprite is added to that same object below. spriteTab goes with day, spriteTab0 with
		// total and spriteTab1 with friend.
		tabs.dayTabButton = Button(Obj("Tab_day", rk), tabs, "OnClickTabDayRank").GetComponent<BoxCollider>();
		tabs.totalTabButton = Button(Obj("Tab_total", rk), tabs, "OnClickTabTotalRank").GetComponent<BoxCollider>();
		tabs.friendTabButton = Button(Obj("Tab_friend", rk), tabs, "OnClickTabFriendRank").GetComponent<BoxCollider>();
		tabs.spriteTab = tabs.dayTabButton.gameObject.AddComponent<UISprite>();
		tabs.spriteTab0 = tabs.totalTabButton.gameObject.AddComponent<UISprite>();
		tabs.spriteTab1 = tabs.friendTabButton.gameObject.AddComponent<UISprite>();
		tabs.dayRankUI = Obj("DayRank", rk);
		tabs.totalRankUI = Obj("TotalRank", rk);
		tabs.friendRankUI = Obj("FriendRank", rk);
		DayRanking day = ranking.GetComponent<DayRanking>();
		day.grid = Add<UIGrid>("Grid", tabs.dayRankUI.transform);
		day.itemUser = Resources.Load<TotalItemUser>("UI/TotalItemUser");
		TotalRanking total = ranking.GetComponent<TotalRanking>();
		total.grid = Add<UIGrid>("Grid", tabs.totalRankUI.transform);
		// The total ranking reuses the TotalItemUser template that was loaded once for the day
		// ranking. Only the Facebook tab loads its own template, FBItemUser.
		total.itemUser = day.itemUser;
		FBRanking fb = ranking.GetComponent<FBRanking>();
		fb.grid = Add<UIGrid>("Grid", tabs.friendRankUI.transform);
		fb.itemUser = Resources.Load<FBItemUser>("UI/FBItemUser");
		Button(Obj("Button_closeRank", rk), dm, "DisableRanking");

		// ---- settings: the dialog's own SettingsManager and its pages ----
		SettingsManager sm = dm.dialog_settings.AddComponent<SettingsManager>();
		Transform st = dm.dialog_settings.transform;
		sm.settingTitle = Obj("Title", st);
		sm.closeButton = Button(Obj("Button_close", sm.settingTitle.transform), sm, "OnClick_CloseButton").GetComponent<BoxCollider>();
		sm.contents_main = Obj("Contents_main", st);
		Transform main = sm.contents_main.transform;
		// Each off button is created under the parent of its on button, so both sit under the same
		// Music, SFX or Push object.
		sm.buttonMusicOn = Obj("Button_on", Obj("Music", main).transform);
		sm.buttonMusicOff = Obj("Button_off", sm.buttonMusicOn.transform.parent);
		// The pressed button is passed first and its partner second. The two calls of each pair
		// mirror each other, so the handler can tell which side was pressed and which to switch.
		Button(sm.buttonMusicOn, sm, "OnClick_Music", sm.buttonMusicOn, sm.buttonMusicOff);
		Button(sm.buttonMusicOff, sm, "OnClick_Music", sm.buttonMusicOff, sm.buttonMusicOn);
		sm.buttonSFXOn = Obj("Button_on", Obj("SFX", main).transform);
		sm.buttonSFXOff = Obj("Button_off", sm.buttonSFXOn.transform.parent);
		Button(sm.buttonSFXOn, sm, "OnClick_SFX", sm.buttonSFXOn, sm.buttonSFXOff);
		Button(sm.buttonSFXOff, sm, "OnClick_SFX", sm.buttonSFXOff, sm.buttonSFXOn);
		sm.buttonPushOn = Obj("Button_on", Obj("Push", main).transform);
		sm.buttonPushOff = Obj("Button_off", sm.buttonPushOn.transform.parent);
		Button(sm.buttonPushOn, sm, "OnClick_Push", sm.buttonPushOn, sm.buttonPushOff);
		Button(sm.buttonPushOff, sm, "OnClick_Push", sm.buttonPushOff, sm.buttonPushOn);
		Button(Obj("Button_language", main), sm, "OnClick_Language");
		Button(Obj("Button_cloud", main), sm, "OnClick_Cloud");
		Button(Obj("Button_rate", main), sm, "OnClick_Rate");
		Button(Obj("Button_help", main), sm, "OnClickHelp");
		Button(Obj("Button_fanPage", main), sm, "OnClickFBPage");
		sm.contents_language = Obj("Contents_language", st);
		// Nine buttons named Button_<language>, each passing its own object, so
		// OnClick_Language_Select can tell by the object which language was chosen.
		foreach (string l in new[] { "english", "korean", "japanese", "Indonesian", "Spanish", "Russian", "German", "Arabic", "Chinese" })
		{
			GameObject b = Obj("Button_" + l, sm.contents_language.transform);
			Button(b, sm, "OnClick_Language_Select", b);
		}
		sm.contents_cloud = Obj("Contents_cloud", st);
		// As with the languages, each cloud button passes itself to OnClick_Cloud_Select.
		foreach (string c in new[] { "Button_upload", "Button_download", "Button_edit" })
		{
			GameObject b = Obj(c, sm.contents_cloud.transform);
			Button(b, sm, "OnClick_Cloud_Select", b);
		}
		sm.cloudDialog = Obj("CloudDialog", st);
		sm.labelMessage = Add<UILabel>("Label_message", sm.cloudDialog.transform);
		// No and OK are wired to the same OnClickNo handler; only yes starts the upload.
		sm.buttonYes = Button(Obj("Button_yesUpload", sm.cloudDialog.transform), sm, "OnClickYesUpload").gameObject;
		sm.buttonNo = Button(Obj("Button_no", sm.cloudDialog.transform), sm, "OnClickNo").gameObject;
		sm.buttonOk = Button(Obj("Button_ok", sm.cloudDialog.transform), sm, "OnClickNo").gameObject;
		// Both cloud dialogs are built active and then switched off, so they stay hidden until the
		// settings code shows them.
		sm.cloudDialog.SetActive(false);
		sm.cloudDownloadDialog = Obj("CloudDownloadDialog", st);
		Transform cd = sm.cloudDownloadDialog.transform;
		sm.labelGold = Add<UILabel>("Label_gold", cd);
		sm.labelDia = Add<UILabel>("Label_dia", cd);
		sm.labelBrain = Add<UILabel>("Label_brain", cd);
		sm.labelDNA = Add<UILabel>("Label_DNA", cd);
		sm.labelDay = Add<UILabel>("Label_day", cd);
		Button(Obj("Button_yesDownload", cd), sm, "OnClickYesDownload");
		Button(Obj("Button_noDownload", cd), sm, "OnClickNo");
		sm.cloudDownloadDialog.SetActive(false);
		sm.labelSetMessage = Add<UILabel>("Label_setMessage", st);
		sm.labelSetMessage.gameObject.SetActive(false);
		// The help close button lives on the guide dialog, but its handler belongs to this
		// dialog's SettingsManager.
		Button(Obj("Button_closeGuide", dm.dialog_Guide.transform), sm, "OnClickHelpClose");

		// ---- rate-us dialog (opened after the boss-kill result) ----
		AssessDialogControl assess = dm.dialog_Assess.AddComponent<AssessDialogControl>();
		// The review and close buttons both call into the AssessDialogControl added to this same
		// dialog.
		Button(Obj("Button_review", dm.dialog_Assess.transform), assess, "OnClickReview");
		Button(Obj("Button_closeAssess", dm.dialog_Assess.transform), assess, "OnClickClose");
	}
}
