// The battle: "Battle_GAME" (managers, the player with the gunners and skills, the stage, zombie
// pools, camera, tutorial) and "Battle_UI" (UI root and camera, top bar, bottom tabs, gunner UIs,
// skill buttons, dialogs, the named groups the code finds), loaded together by Intro. Sections are
// marked so that a job can add its own objects with a small edit; the Resources templates the
// battle loads are registered at the end.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static readonly Type[] gunnerClasses = { typeof(Dan), typeof(Larry), typeof(Phil), typeof(Chelsey), typeof(Ben) };
	static readonly string[] gunnerUINames = { "DanUI", "LarryUI", "PhilUI", "ChelseyUI", "BenUI" };

	static partial void RegisterBattle()
	{
		Engine.RegisterScene("Battle_GAME", BuildBattleGame);
		Engine.RegisterScene("Battle_UI", BuildBattleUI);
		RegisterBattlePrefabs();
	}

	/// <summary>n children of parent named name0.., each carrying the types; returns their T.</summary>
	public static T[] Many<T>(int n, Transform parent, string name, params Type[] more) where T : Component
	{
		T[] r = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject g = Obj(name + i, parent, typeof(T));
			foreach (Type t in more)
				g.AddComponent(t);
			r[i] = g.GetComponent<T>();
		}
		return r;
	}

	/// <summary>
	/// A reference the scene leaves empty ("None"): it reads as null (a destroyed object) once the
	/// first frame ends, and the scene's wiring does not fill it with a blank object.
	/// </summary>
	public static T None<T>() where T : Component
	{
		GameObject g = new GameObject("None");
		UnityEngine.Object.Destroy(g);
		return g.GetComponent<T>() ?? g.AddComponent<T>();
	}

	/// <summary>An onClick (UIButton, with a collider to be touched) calling target.method(args).</summary>
	public static UIButton Button(GameObject go, MonoBehaviour target, string method, params UnityEngine.Object[] args)
	{
		if (go.GetComponent<BoxCollider>() == null)
			go.AddComponent<BoxCollider>();
		UIButton b = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		EventDelegate d = new EventDelegate(target, method);
		for (int i = 0; i < args.Length; i++)
			d.parameters[i].obj = args[i];
		b.onClick.Add(d);
		return b;
	}

	// ================= Battle_GAME =================
	static void BuildBattleGame()
	{
		// ---- managers (ConfigGame first: the others' Awake read its statics) ----
		Obj("ConfigGame", null, typeof(ConfigGame));
		Obj("GameManager", null, typeof(GameManager), typeof(GameUtil), typeof(ContentLoader));
		Obj("Network", null, typeof(NetworkManager), typeof(PlayFabZombieServer), typeof(UpdateVersionManager),
			typeof(AdManager), typeof(GameServiceManager), typeof(IAPmanager), typeof(FacebookManager));

		// ---- the player: skills in en_skill order, and the five gunners in en_gunners order ----
		GameObject player = Obj("Player", null, typeof(Player), typeof(GameStartReward),
			typeof(DragSkill_Fire), typeof(DragSkill_Ice), typeof(DragSkill_Mine), typeof(DragSkill_Gas), typeof(DragSkill_BlackHole),
			typeof(Skill_XSlash), typeof(Skill_Jackpot), typeof(Skill_Shield), typeof(Skill_Heads), typeof(Skill_AirStrike),
			typeof(Skill_PartyTime), typeof(Skill_ShockWave), typeof(Skill_Sleep), typeof(SKill_Mini), typeof(Skill_Blizzard));
		Player pl = player.GetComponent<Player>();
		pl.listGunner = new System.Collections.Generic.List<Gunner>();
		for (int i = 0; i < gunnerClasses.Length; i++)
		{
			// They stand on the end line (z = -5.5 from the zombie field) of the zombies' walk, side by side.
			Gunner g = (Gunner)Obj(gunnerClasses[i].Name, player.transform, gunnerClasses[i]).GetComponent(gunnerClasses[i]);
			g.transform.localPosition = new Vector3(-1.2f + 0.6f * i, 0f, 0f);
			g.target = None<Transform>();
			pl.listGunner.Add(g);
		}

		// ---- stage: StageController + StageInfo, zombies, pools ----
		GameObject stage = Obj("StageController", null, typeof(StageController), typeof(StageInfo));
		ZombieController zc = Add<ZombieController>("ZombieController", null);
		zc.stageZombieTrans = zc.transform;
		// The zombies' field lies past the drag skills' drop line (ItemDrag: floor z > 2.5).
		zc.transform.position = new Vector3(0f, 0f, 6f);
		ZombiePool pool = Add<ZombiePool>("ZombiePool", null);
		pool.transformPool = Obj("Pool", pool.transform).transform;
		foreach (en_zombieType t in Enum.GetValues(typeof(en_zombieType)))
			Obj(t.ToString(), pool.transformPool);
		TargetZombiePool targets = Add<TargetZombiePool>("TargetZombiePool", null);
		targets.zombiePrefab = (GameObject)Resources.Load("3DModelPrefab/TargetZombie");
		IcePool ice = Add<IcePool>("IcePool", null);
		ice.iceList = Many<IceBerg>(1, ice.transform, "Ice");
		FireBox fire = Add<FireBox>("FireBox", null);
		fire.particleArr = Many<ParticleSystem>(1, fire.transform, "Fire");
		fire.collider = fire.gameObject.AddComponent<BoxCollider>();
		fire.collider.isTrigger = true;
		fire.collider.enabled = false;
		CitizenManager cm = Add<CitizenManager>("CitizenManager", null);
		cm.citizenPool = Add<CitizenPool>("CitizenPool", cm.transform);
		Type[] citizens = { typeof(CitizenSexyGirl), typeof(CitizenoldMan), typeof(CitizenGirl), typeof(CitizenGangster), typeof(CitizenCuteGirl) };
		cm.citizenPool.citizenArr = new Citizen[citizens.Length];
		for (int i = 0; i < citizens.Length; i++)
		{
			GameObject c = Obj(citizens[i].Name, cm.citizenPool.transform, citizens[i], typeof(SphereCollider), typeof(Animation));
			c.tag = "citizen";
			Citizen ct = (Citizen)c.GetComponent(citizens[i]);
			ct.citizenType = (en_citizen)i;
			ct.poolTrans = cm.citizenPool.transform;
			ct.uiCompo = Add<CitizenUI>("CitizenUI", c.transform);
			ct.uiCompo.bubbleLabel = Obj("Bubble", ct.uiCompo.transform, typeof(UILabel), typeof(UILocalize)).GetComponent<UILabel>();
			ct.uiCompo.bubbleLabel.gameObject.SetActive(false);
			ct.giftObject = Obj("Gift", c.transform, typeof(UISprite));
			ct.giftObject.SetActive(false);
			ct.brainParticle = Obj("BrainParticle", c.transform);
			Obj("Particle", ct.brainParticle.transform, typeof(ParticleSystem));
			ct.runSpeed = 3f;
			cm.citizenPool.citizenArr[i] = ct;
			c.SetActive(false);
		}
		Obj("BackgroundManager", null, typeof(BackgroundManager));
		// The ending: a fading widget per cut (EndingUI), the skip button and the black cover.
		EndingController ending = Add<EndingController>("EndingController", null);
		ending.endingUICompo = Add<EndingUI>("EndingUI", ending.transform);
		foreach (FieldInfo f in typeof(EndingUI).GetFields())
		{
			GameObject w = Obj(f.Name, ending.endingUICompo.transform, f.FieldType, typeof(TweenAlpha));
			f.SetValue(ending.endingUICompo, w.GetComponent(f.FieldType));
			w.SetActive(false);
		}
		ending.skipButton = Obj("Button_skipEnding", ending.transform);
		Button(ending.skipButton, ending, "OnClickSkipButton");
		ending.blackBG = Obj("BlackBG", ending.transform);
		ending.skipButton.SetActive(false);
		ending.blackBG.SetActive(false);

		// ---- effects (particle pools indexed by the code) ----
		EffectPool fx = Add<EffectPool>("EffectPool", null);
		foreach (FieldInfo f in typeof(EffectPool).GetFields())
			if (f.FieldType == typeof(ParticleSystem[]) && f.Name != "dwarfEffArr")
				f.SetValue(fx, Many<ParticleSystem>(5, fx.transform, f.Name));

		// ---- main camera: [0] the bottom-tab move, [1] the boss shake ----
		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraController), typeof(TweenPosition), typeof(TweenPosition));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 1f, -12f);
		foreach (TweenPosition tp in cam.GetComponents<TweenPosition>())
		{
			tp.from = tp.to = cam.transform.position;
			tp.enabled = false;
		}

		// ---- first-battle tutorial ----
		GameObject tuto = Obj("TutorialManager", null, typeof(TutorialManager), typeof(TutorialUI));
		TutorialManager tm = tuto.GetComponent<TutorialManager>();
		tm.tutorialZombie = Obj("TutorialZombie", tuto.transform, typeof(TutorialZombie));
		ZombieBody(tm.tutorialZombie);
		tm.tutorialZombie.GetComponent<TutorialZombie>().zombieTrans = tm.tutorialZombie.transform;
		tm.tutorialZombie.SetActive(false);
	}

	// ================= Battle_UI =================
	static void BuildBattleUI()
	{
		// ---- root, camera, managers ----
		GameObject root = Obj("UI Root", null, typeof(UIRoot));
		root.GetComponent<UIRoot>().manualHeight = 1280;
		Transform ui = root.transform;
		// Away from the stage, so the slash ray from the main camera meets no UI collider.
		ui.position = new Vector3(0f, 0f, -1000f);
		Obj("UICamera", ui, typeof(Camera), typeof(UICamera));
		Obj("Managers", ui, typeof(ToolTip), typeof(PostManager), typeof(PostUtil));
		GameObject cal = Obj("Calendar", ui, typeof(CalendarManager), typeof(CalendarUIcontroller), typeof(CalendarUIinput));
		cal.GetComponent<CalendarUIcontroller>().buttonColor = new Color[2];

		// ---- the slash surface (Finger) ----
		GameObject finger = Obj("Finger", ui, typeof(Finger));
		finger.GetComponent<Finger>()._Root = root.GetComponent<UIRoot>();

		// ---- top bar ----
		TopUIController top = Add<TopUIController>("TopUI", ui);
		Transform t = top.transform;
		top.label_Gold = Add<UILabel>("Label_Gold", t);
		top.goldScale = top.label_Gold.gameObject.AddComponent<TweenScale>();
		Obj("SlashMeter", t);
		top.quickZombie = Add<QuickZombieButton>("QuickZombie", t);
		// Training mode's exit button (shown in place of the speed button).
		top.exitButton = Obj("ExitButton", t);
		Button(top.exitButton, top.quickZombie, "OnClckExit");
		top.exitButton.SetActive(false);
		top.scratchCardEffect = Obj("ScratchCardEffect", t);
		Obj("Particle", top.scratchCardEffect.transform, typeof(ParticleSystem));
		top.waveBubble = Many<UISprite>(3, t, "WaveBubble");
		top.waveIcon = Many<UISprite>(3, t, "WaveIcon");
		top.waveIconGlow = Many<UISprite>(3, t, "WaveIconGlow");
		top.label_kills = Many<UILabel>(3, t, "Label_Kills");
		top.completeWaveMedal = Many<UISprite>(3, t, "WaveMedal", typeof(TweenScale));
		top.completeWaveMedalTwinkle = Many<UISprite>(3, t, "WaveMedalTwinkle");
		top.radioColor = new Color[2];
		// The radio button, and the strip: RadioControl scrolls a message from its right end to past its left end.
		top.radioButton = Button(Obj("radioButton", t), top, "OnClickRadio");
		RadioControl radio = Add<RadioControl>("broadcastRadio", t);
		top.broadcastRadio = radio.gameObject;
		radio.rightPosition = Obj("rightPosition", radio.transform).transform;
		radio.rightPosition.localPosition = Vector3.right * 250f;
		radio.leftPosition = Obj("leftPosition", radio.transform).transform;
		radio.leftPosition.localPosition = Vector3.left * 250f;
		top.goldZombiePiece = new GameObject[6];
		for (int i = 0; i < 6; i++)
			top.goldZombiePiece[i] = Obj("GoldZombiePiece" + i, t);
		GameObject normal = Obj("NormalModeButtons", t);
		normal.tag = "NormalMode";
		GameObject training = Obj("TrainingModeButtons", t);
		training.tag = "TraningMode";
		Obj("03_CoinLight", ui, typeof(ParticleSystem));
		Obj("Sprite_Hit", ui, typeof(UISprite), typeof(TweenAlpha)).GetComponent<TweenAlpha>().enabled = false;

		// ---- bottom: status tab (mana, drag items, skill buttons) and the tab buttons ----
		BottomUIController bottom = Add<BottomUIController>("BottomUI", ui);
		Transform b = bottom.transform;
		bottom.bottomTabGroup = Obj("BottomTabGroup", b, typeof(TweenPosition));
		bottom.status_tab = bottom.currentTab = Obj("StatusTab", b);
		bottom.currentButton = Obj("StatusButton", b, typeof(BoxCollider), typeof(TweenScale));
		bottom.currentTable = Add<UIScrollView>("StatusTable", b);
		Button(bottom.currentButton, bottom, "OnClickTab", bottom.currentButton, bottom.currentButton.GetComponent<TweenScale>(), bottom.status_tab, bottom.currentTable);
		GameObject mana = Obj("ManaGroup", bottom.status_tab.transform, typeof(SkillMana), typeof(ManaController));
		mana.GetComponent<SkillMana>().manaUIControl = mana.GetComponent<ManaController>();
		DragItemGroup items = Add<DragItemGroup>("ItemButtonGroup", bottom.status_tab.transform);
		items.dragUIArr = new GameObject[5];
		foreach (en_skill s in Enum.GetValues(typeof(en_skill)))
		{
			bool drag = (int)s < 5;
			GameObject sb = Obj("Skill_" + s, drag ? items.transform : bottom.status_tab.transform, typeof(BoxCollider), typeof(SkillTrigger));
			SkillTrigger st = sb.GetComponent<SkillTrigger>();
			st.skill = s;
			st.skillType = drag ? en_skillType.dragSkill : en_skillType.touchSkill;
			if (drag)
				items.dragUIArr[(int)s] = sb;
			if (drag)
				sb.AddComponent<ItemDrag>();
		}
		// The tab buttons (TutorialUI: child 0 collider, child 1 mark; the first is the gunner tab)
		// and the gunner tab with Dan's upgrade row that the tutorial points at.
		Transform tabs = Obj("TabButtonGroup", b).transform;
		GameObject charTab = Obj("CharacterTab", b);
		UIScrollView charScroll = Add<UIScrollView>("ScrollView", charTab.transform);
		GameObject close = Obj("Sprite_close", Obj("Title", charTab.transform).transform);
		GameObject grid = Obj("Grid_items", charScroll.transform, typeof(UITable));
		GunnerUpgrade dan = Add<GunnerUpgrade>("GunnerUpgradeItem", grid.transform);
		dan.gunner = en_gunners.DoctorDan;
		dan.lb_button_title = Obj("ButtonTitle", dan.transform, typeof(UILabel), typeof(UILocalize)).GetComponent<UILabel>();
		Obj("Icon", Obj("ItemButton", dan.transform, typeof(BoxCollider)).transform);
		for (int i = 0; i < 5; i++)
		{
			GameObject tab = Obj("Tab" + i, tabs);
			GameObject button = Obj(i == 0 ? "Sprite_CharacterTab" : "TabButton" + i, tab.transform, typeof(TweenScale), typeof(BoxCollider));
			Obj("Icon", button.transform);
			Obj("Mark", tab.transform);
			if (i == 0)
			{
				Button(button, bottom, "OnClickTab", button, button.GetComponent<TweenScale>(), charTab, charScroll);
				Button(close, bottom, "OnClickTab", button, button.GetComponent<TweenScale>(), charTab, charScroll);
			}
		}
		charTab.SetActive(false);
		Obj("UIPopup_top", ui);
		GameObject tutoFinger = Obj("Sprite_tutorial_finger", ui, typeof(UISprite), typeof(TweenPosition), typeof(TweenScale));

		// ---- the five gunners' UI (names fixed by GunnerUIController.OnClickGunner) ----
		foreach (string n in gunnerUINames)
		{
			GunnerUIController g = Add<GunnerUIController>(n, ui);
			g.bubbleLabel = Obj("Bubble", g.transform, typeof(UILabel), typeof(TweenAlpha), typeof(UILocalize)).GetComponent<UILabel>();
			g.reloadLabel = Add<UILocalize>("Reload", g.transform);
			g.GunnerTouchCollider = Button(g.gameObject, g, "OnClickGunner", g.gameObject).GetComponent<BoxCollider>();
		}

		// ---- effect label groups (EffectPool.Start) ----
		Transform hs = Obj("HeadshotDamageGroup", ui).transform;
		Many<UILabel>(5, hs, "Headshot", typeof(TweenPosition), typeof(TweenAlpha));
		Many<UISprite>(5, Obj("MissShotGroup", ui).transform, "Miss", typeof(TweenPosition), typeof(TweenAlpha));

		// ---- dialogs: each dialog_* is a panel, off until shown ----
		DialogManager dm = Add<DialogManager>("DialogManager", ui);
		dm.cutSceneCtrl = Add<CutSceneController>("CutScene", dm.transform);
		foreach (FieldInfo f in typeof(DialogManager).GetFields())
			if (f.FieldType == typeof(GameObject) && (f.Name.StartsWith("dialog_") || f.Name.StartsWith("frenzyPopup_")))
			{
				GameObject d = Obj(f.Name, dm.transform, typeof(UIPanel));
				f.SetValue(dm, d);
				d.SetActive(false);
			}
		dm.dialog_bossWarning.AddComponent<Animator>();
		dm.dialog_clearDayItem.AddComponent<TweenScale>();
		dm.dialog_clearDayItem.AddComponent<ClearDayItemController>();
		FillGoldZombieDialog(dm.dialog_GoldZombie);
		dm.dialog_gunnerInfo = Obj("dialog_gunnerInfo", dm.transform, typeof(UIPanel), typeof(GunnerInfo)).GetComponent<GunnerInfo>();
		dm.dialog_gunnerInfo.gameObject.SetActive(false);
		dm.travelWhite = Obj("travelWhite", dm.transform, typeof(UISprite), typeof(TweenAlpha)).GetComponent<UISprite>();
		dm.clearTicketWhite = Obj("clearTicketWhite", dm.transform, typeof(UISprite), typeof(TweenAlpha)).GetComponent<UISprite>();
		CutSceneController cut = dm.cutSceneCtrl;
		cut.sprite_blind = Obj("Blind", cut.transform, typeof(UISprite), typeof(TweenAlpha)).GetComponent<UISprite>();
		cut.label_map = Obj("Label_map", cut.transform, typeof(UILabel), typeof(UILocalize)).GetComponent<UILabel>();
		cut.dialog_dayCut = Obj("DayCut", cut.transform, typeof(UIPanel));
		cut.dialog_stageCut = Obj("StageCut", cut.transform, typeof(UIPanel));
		cut.dialog_dayCut.SetActive(false);
		cut.dialog_stageCut.SetActive(false);

		// ---- tip boxes (one per en_tutoBoxType, each with a scaling child) ----
		TutoController tc = Add<TutoController>("TutoController", ui);
		tc.gameObject.AddComponent<TutoUtil>();
		tc.tutoBgUI = Obj("TutoBG", tc.transform, typeof(TweenAlpha));
		tc.tutoArr = new GameObject[Enum.GetValues(typeof(en_tutoBoxType)).Length];
		for (int i = 0; i < tc.tutoArr.Length; i++)
		{
			tc.tutoArr[i] = Obj("Tuto" + (en_tutoBoxType)i, tc.transform);
			Obj("Box", tc.tutoArr[i].transform, typeof(TweenScale));
			Button(tc.tutoArr[i], tc, "OnClickBG");
			tc.tutoArr[i].SetActive(false);
		}

		// ---- achievements (13 rows in en_achievememtId order), notices, loading, stage reset ----
		AchievementsManager am = Add<AchievementsManager>("AchievementsManager", ui);
		am.gameObject.AddComponent<AchievementsData>();
		am.AchievePanel = Obj("AchievePanel", am.transform);
		am._achTable = Add<UIGrid>("Table", am.AchievePanel.transform);
		am.achivementItemArr = Many<AchievementsItem>(Enum.GetValues(typeof(en_achievememtId)).Length, am._achTable.transform, "Achievement", typeof(UISprite));
		for (int i = 0; i < am.achivementItemArr.Length; i++)
		{
			am.achivementItemArr[i].achievementType = (en_achievememtId)i;
			am.achivementItemArr[i].successColor = new[] { Color.white, Color.white };
			Transform row = am.achivementItemArr[i].transform;
			am.achivementItemArr[i].receiveDiaGroup = Obj("ReceiveDia", row, typeof(UIWidget));
			am.achivementItemArr[i].receiveDiaBG = Obj("ReceiveDiaBG", am.achivementItemArr[i].receiveDiaGroup.transform, typeof(UISprite));
			am.achivementItemArr[i].receiveDiaScale = Obj("ReceiveDiaScale", am.achivementItemArr[i].receiveDiaGroup.transform, typeof(UISprite));
		}
		am.achievIcon = Add<UIButton>("AchievIcon", am.transform);
		Obj("Badge", am.achievIcon.transform);
		am.iconColor = new Color[2];
		am.AchievePanel.SetActive(false);
		Add<NoticeManager>("NoticeManager", ui).checkToggle = Add<UIToggle>("Check", ui);
		GameLoading loading = Add<GameLoading>("GameLoading", ui);
		loading.tween_LoadingBG = Add<TweenAlpha>("LoadingBG", loading.transform);
		loading.tween_LoadingBG.AddOnFinished(new EventDelegate(loading, "CompleteTween"));
		StageResetUI reset = Add<StageResetUI>("StageResetUI", ui);
		reset.topBG = Obj("TopBG", reset.transform, typeof(TweenAlpha));

		// ---- what each area's jobs add to the UI (Scenes.Battle.<area>.cs) ----
		BattleUIUpgrades(ui, dm);
		BattleUISkills(ui, dm);
		BattleUICollections(ui, dm);
		BattleUIServices(ui, dm);
		BattleUIGuidance(ui, dm);
	}

	static partial void BattleUIUpgrades(Transform ui, DialogManager dm);
	static partial void BattleUISkills(Transform ui, DialogManager dm);
	static partial void BattleUICollections(Transform ui, DialogManager dm);
	static partial void BattleUIServices(Transform ui, DialogManager dm);
	static partial void BattleUIGuidance(Transform ui, DialogManager dm);

	/// <summary>A zombie body: collider tagged "zombie", Animation, a hit point and its ZombieUI.</summary>
	static void ZombieBody(GameObject z)
	{
		z.tag = "zombie";
		// It faces the gunners (its forward is -z), so a push in its own axes (ShockWave) sends it back.
		z.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		z.AddComponent<SphereCollider>().radius = 0.3f;
		z.AddComponent<Animation>();
		Obj("HitPoint", z.transform);
		ZombieUI zu = z.AddComponent<ZombieUI>();
		zu.damageLabelArr = Many<UILabel>(1, z.transform, "Damage");
		zu.tweenPosArr = new[] { zu.damageLabelArr[0].gameObject.AddComponent<TweenPosition>() };
		zu.tweenAlphaArr = new[] { zu.damageLabelArr[0].gameObject.AddComponent<TweenAlpha>() };
		zu.tweenScaleArr = new[] { zu.damageLabelArr[0].gameObject.AddComponent<TweenScale>() };
	}

	// ================= Resources templates =================
	static void RegisterBattlePrefabs()
	{
		// Zombies: 3DModelPrefab/Zombies/<type>/<type><n>, n = 0..12 (StageInfo's variations). The
		// "die" clip's end event takes a dead boss off the stage; a plain zombie's own sinking
		// (DieZombieAni, 2.5 s) puts it away before the clip ends.
		foreach (en_zombieType t in Enum.GetValues(typeof(en_zombieType)))
			for (int n = 0; n < 13; n++)
				Engine.RegisterPrefab("3DModelPrefab/Zombies/" + t + "/" + t + n, z =>
				{
					// The hunchback's class is spelt HunchBackZombie, so its name does not give it.
					if (z.GetComponent<Zombie>() == null)
						z.AddComponent<HunchBackZombie>();
					ZombieBody(z);
					AnimationState die = z.GetComponent<Animation>()["die"];
					die.length = 3f;
					die.clip.AddEvent(new AnimationEvent { functionName = "DieBossZombieDestroy", time = 3f });
				});
		Engine.RegisterPrefab("3DModelPrefab/TargetZombie", z =>
		{
			ZombieBody(z);
			z.GetComponent<TargetZombie>().zombieTrans = z.transform;
		});

		Background(en_bgType.Cave, 9, "prison01", "ston01", "ston02", "torch01", "torch02");
		Background(en_bgType.Lava, 6, "ston01", "ston02", "torch01", "torch02");
		Background(en_bgType.Bridge, 5, "barricade01", "barricade02", "barricade03", "car01");
		Background(en_bgType.Laboratory, 3, "lab_01", "lab_02");
		Background(en_bgType.Hospital, 1, "hospi_01", "hospi_02");
		Background(en_bgType.Metro, 3, "metro_03", "metro_04");
		Background(en_bgType.Tomb, 3, "house", "cross01");
		Background(en_bgType.Market, 1, "market_01", "market_02");
		Background(en_bgType.Forest, 2, "forest_saw", "forest_wing");
		Background(en_bgType.Office, 1, "office_01", "office_02");

		// Gunner models: an Animation, and the effect children that each gunner's ObjectLink finds.
		for (int g = 0; g < 5; g++)
		{
			int grade = g;
			Engine.RegisterPrefab("3DModelPrefab/Gunner/DoctorDan" + g + "_prefab", m => GunnerModel(m,
				"01_FireGun_Dan_Plus" + grade + "/Gun", "01_FireGun_Dan2_Plus" + grade + "/Gun", "01_HitZombie_Dan_Plus" + grade + "/Hit"));
			Engine.RegisterPrefab("3DModelPrefab/Gunner/LumberjackLarry" + g + "_prefab", m => GunnerModel(m,
				"01_FireGun_Larry_Plus" + grade + "/Gun", "01_FireGun_Larry_Plus" + grade + "/Fire", "01_HitZombie_Larry_Plus" + grade + "/Hit"));
			Engine.RegisterPrefab("3DModelPrefab/Gunner/FamerPhil" + g + "_prefab", m => GunnerModel(m,
				"01_FireGun_Phil_Plus" + grade + "/Gun", "01_HitZombie_Phil_Plus" + grade + "/Hit"));
			Engine.RegisterPrefab("3DModelPrefab/Gunner/CheerleaderChelsey" + g + "_prefab", m => GunnerModel(m,
				"01_FireGun_Chelsey_Plus" + grade + "/Gun", "01_FireGun_Chelsey_Plus" + grade + "/Fire", "01_HitZombie_Chelsey_Plus" + grade + "/Hit"));
			Engine.RegisterPrefab("3DModelPrefab/Gunner/BabyBen" + g + "_prefab", m =>
			{
				GunnerModel(m, "01_FireGun_Ben/Blood", "01_HitZombie_Ben_Plus" + grade);
				iTweenPath path = Obj("Bazuka_missile_prefab" + grade, m.transform, typeof(iTweenPath)).GetComponent<iTweenPath>();
				path.pathName = "missilePath";
				path.nodes[1] = new Vector3(0f, 1f, 2f);
			});
		}
	}

	/// <summary>
	/// A background: its scenery (tagged "stageObject", collider, Animation) in objList and its effects
	/// (ParticleSystem, off) in effList, in the order the class indexes them.
	/// </summary>
	static void Background(en_bgType bg, int effects, params string[] scenery)
	{
		Engine.RegisterPrefab("3DModelPrefab/Background/" + bg, m =>
		{
			var objs = new System.Collections.Generic.List<GameObject>();
			var effs = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < scenery.Length; i++)
			{
				GameObject o = Obj(scenery[i], m.transform, typeof(BoxCollider), typeof(Animation));
				o.tag = "stageObject";
				// Above the zombies, gunners and citizens (y 0), so only a tap meets it.
				o.transform.localPosition = new Vector3(-3f + 1.5f * i, 3f, 3f);
				objs.Add(o);
			}
			for (int i = 0; i < effects; i++)
			{
				effs.Add(Obj("Effect" + i, m.transform, typeof(ParticleSystem)));
				effs[i].SetActive(false);
			}
			typeof(BackGround).GetField("objList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m.GetComponent<BackGround>(), objs);
			typeof(BackGround).GetField("effList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m.GetComponent<BackGround>(), effs);
		});
	}

	/// <summary>A gunner model: an Animation, and a ParticleSystem at each path (parents made as needed).</summary>
	static void GunnerModel(GameObject m, params string[] paths)
	{
		m.AddComponent<Animation>();
		foreach (string p in paths)
		{
			Transform at = m.transform;
			foreach (string part in p.Split('/'))
				at = at.Find(part) ?? Obj(part, at).transform;
			at.gameObject.AddComponent<ParticleSystem>();
		}
	}
}
