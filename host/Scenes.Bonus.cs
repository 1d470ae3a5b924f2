// The bonus stages: "BonusStage2" (the rhythm stage, MiniGameManager; GoldZombieCollection loads it)
// and "BonusStage" (the slash stage, BonusManager; nothing in the code loads it: a test loads it as the host would).
// SoundManager and GameDataManager come from Intro (DontDestroyOnLoad).
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterBonus()
	{
		Engine.RegisterScene("BonusStage2", BuildRhythmStage);
		Engine.RegisterScene("BonusStage", BuildSlashStage);
		// The prefab key must match the Resources.Load path in BuildRhythmStage, which hands this
		// object to GoldZombieListManager and GoldZombieGenerator; the setup reads BonusGoldZombie
		// off g rather than adding it, so g must already carry that component when the callback
		// runs.
		Engine.RegisterPrefab("BonusStage/BonusGoldZombie", g =>
		{
			g.AddComponent<Animation>();
			g.AddComponent<SphereCollider>();
			BonusGoldZombie z = g.GetComponent<BonusGoldZombie>();
			z.zombieTrans = g.transform;
			// hitPoint is an empty child at the zombie's own origin, since Obj parents it without
			// changing its local position.
			z.hitPoint = Obj("hitPoint", g.transform).transform;
		});
		// Same rule as the gold zombie: BuildSlashStage loads this key for BonusZombiePool, and
		// BonusZombie must already be on g.
		Engine.RegisterPrefab("BonusStage/BonusZombie", g =>
		{
			g.AddComponent<Animation>();
			g.AddComponent<SphereCollider>();
			g.AddComponent<Renderer>();
			BonusZombie z = g.GetComponent<BonusZombie>();
			z.matArr = new[] { new Material((Shader)null), new Material((Shader)null) };
			z.slashHitArr = new[] { Add<ParticleSystem>("slashHit", g.transform) };
			z.coinArr = new[] { Add<ParticleSystem>("coin", g.transform) };
		});
	}

	/// <summary>Battle_UI's gold-zombie dialog: the six pieces and the button into BonusStage2.</summary>
	public static void FillGoldZombieDialog(GameObject dialog)
	{
		GoldZombieCollection c = dialog.AddComponent<GoldZombieCollection>();
		Transform t = dialog.transform;
		c.pieceList = new GameObject[6];
		for (int i = 0; i < 6; i++)
			c.pieceList[i] = Obj("Piece" + (en_goldZombie)(1 << i), t);
		// The enter button, its UISprite and its BoxCollider all sit on the one object named
		// Button_enter.
		c.buttonSprite = Button("Button_enter", t, c, "OnClickEnterBonusStage").gameObject.AddComponent<UISprite>();
		c.buttonSprite.gameObject.AddComponent<BoxCollider>();
		c.buttonColor = new[] { Color.gray, Color.white };
		c.dayLabel = new[] { Label("Day", t, ""), Label("DayOn", t, "") };
		c.difficultyArray = new GameObject[5];
		for (int i = 0; i < 5; i++)
			c.difficultyArray[i] = Obj("Difficulty" + i, t);
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel l = Add<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	/// <summary>
	/// Disables a tween or other Behaviour and returns it, so a field can be filled and kept from
	/// playing at scene start in one expression.
	/// </summary>
	static T Off<T>(T c) where T : Behaviour
	{
		c.enabled = false;
		return c;
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// arg fills the delegate's first parameter, so it is given only for a handler that takes one,
	/// such as OnClickButton with its gunner. Without arg the parameters are left as the delegate
	/// makes them.
	/// </summary>
	static UIButton Button(string name, Transform parent, MonoBehaviour target, string method, UnityEngine.Object arg = null)
	{
		UIButton b = Add<UIButton>(name, parent);
		EventDelegate d = new EventDelegate(target, method);
		if (arg != null)
			d.parameters[0].obj = arg;
		b.onClick.Add(d);
		return b;
	}

	static void BuildRhythmStage()
	{
		GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(TweenPosition));
		cam.tag = "MainCamera";
		MiniGameManager mgr = Add<MiniGameManager>("MiniGameManager", null);
		Transform ui = Obj("UI Root", null, typeof(UIRoot)).transform;
		// The camera tween and curtain fade start disabled, so they do not run until
		// MiniGameManager starts them.
		mgr.tweenCameraPos = Off(cam.GetComponent<TweenPosition>());
		mgr.tweenOpenCutten = Off(Add<TweenAlpha>("Curtain", ui));
		mgr.readyLabel = Hidden(Label("Ready", ui, "READY").gameObject);
		mgr.goLabel = Hidden(Label("Go", ui, "GO!").gameObject);
		Obj("GameUtil", null, typeof(GameUtil));
		Obj("DataManager", null, typeof(DataManager));
		Obj("BonusPlayer", null, typeof(BonusPlayer));

		// The lanes: zombies walk from the stage's z = 0 toward -16; the perfect line is -12.5 and a
		// trigger past it ends the zombies that nobody shot.
		GoldZombieListManager list = Add<GoldZombieListManager>("GoldZombieListManager", null);
		list.poolObject = Obj("Pool", list.transform).transform;
		list.stageObject = Obj("Stage", list.transform).transform;
		list.goldZombiePrefab = (GameObject)Resources.Load("BonusStage/BonusGoldZombie");
		Add<GoldZombieGenerator>("GoldZombieGenerator", null).goldZombiePrefab = list.goldZombiePrefab;
		// The trigger is 1 unit deep at z = -15, so it spans z -15.5 to -14.5, ahead of the
		// gunners at -16.
		BoxCollider end = Add<BoxCollider>("EndLine", list.stageObject);
		end.isTrigger = true;
		end.size = new Vector3(4f, 4f, 1f);
		end.transform.localPosition = new Vector3(0f, 0f, -15f);

		// The gunners stand behind the line, one per lane (en_buttonKey), in en_gunners order.
		Type[] gunnerTypes = { typeof(BonusGunnerDan), typeof(BonusGunnerLarry), typeof(BonusGunnerPhil), typeof(BonusGunnerChelsey), typeof(BonusGunnerBen) };
		// Index i ties together the gunner type, its gunnerKey (en_buttonKey i) and its x from
		// keyPositionArr[i]. Reordering gunnerTypes moves a gunner to another lane and key.
		BonusGunner[] gunners = new BonusGunner[5];
		for (int i = 0; i < 5; i++)
		{
			// Obj adds the gunner component, and GetComponent fetches it back. The cast needs
			// every type in gunnerTypes to derive from BonusGunner.
			gunners[i] = (BonusGunner)Obj(gunnerTypes[i].Name, list.stageObject, gunnerTypes[i]).GetComponent(gunnerTypes[i]);
			gunners[i].gunnerKey = (StaticSet.en_buttonKey)i;
			gunners[i].transform.localPosition = new Vector3(StaticSet.keyPositionArr[i], 0f, -16f);
		}

		// The five fire buttons (Buttons.OnClickButton with the lane's gunner) and the tutorial button.
		Buttons buttons = Add<Buttons>("Buttons", ui);
		buttons.buttons = new GameObject[5];
		for (int i = 0; i < 5; i++)
			buttons.buttons[i] = Button("Button_" + (StaticSet.en_buttonKey)i, buttons.transform, buttons, "OnClickButton", gunners[i]).gameObject;
		buttons.tutoButton = Hidden(Button("Button_tuto", buttons.transform, buttons, "OnClickTutoButton").gameObject);

		BonusTutorialManager tuto = Add<BonusTutorialManager>("BonusTutorialManager", null);
		// gunners[0] is BonusGunnerDan.
		tuto.doctordan = gunners[0];
		tuto.tutorialZombie = Hidden(Obj("TutorialZombie", list.stageObject, typeof(Animation)));
		// The tutorial zombie stands in lane 0 at z = 0, where the lanes begin, in front of Dan.
		tuto.tutorialZombie.transform.localPosition = new Vector3(StaticSet.keyPositionArr[0], 0f, 0f);
		tuto.tutoFinger = Add<UISprite>("TutoFinger", ui);
		tuto.tutoFinger.gameObject.SetActive(false);

		// Grade labels in en_grade order, and the combo.
		GradeLabelController grades = Add<GradeLabelController>("GradeLabelController", ui);
		grades.labelGradeArr = new UILabel[5];
		grades.tweenPosArr = new TweenPosition[5];
		grades.tweenAlphaArr = new TweenAlpha[5];
		for (int i = 0; i < 5; i++)
		{
			// Each label is named Grade_<grade> and shows the grade's name in capitals. The three
			// arrays share the en_grade index, so entry i of each belongs to the same label.
			StaticSet.en_grade g = (StaticSet.en_grade)i;
			grades.labelGradeArr[i] = Label("Grade_" + g, grades.transform, g.ToString().ToUpper());
			grades.tweenPosArr[i] = grades.labelGradeArr[i].gameObject.AddComponent<TweenPosition>();
			grades.tweenAlphaArr[i] = grades.labelGradeArr[i].gameObject.AddComponent<TweenAlpha>();
			grades.labelGradeArr[i].gameObject.SetActive(false);
		}
		// Hidden returns the GameObject, so GetComponent recovers the UILabel for the field.
		grades.labelCombo = Hidden(Label("Combo", grades.transform, "COMBO").gameObject).GetComponent<UILabel>();
		grades.labelComboNum = Hidden(Label("ComboNum", grades.transform, "").gameObject).GetComponent<UILabel>();

		EffectPool fx = Add<EffectPool>("EffectPool", null);
		fx.deathGoldArr = new[] { Add<ParticleSystem>("deathGold", fx.transform) };
		fx.groundGoldBloodArr = new[] { Add<ParticleSystem>("groundGoldBlood", fx.transform) };
		fx.coinEffArr = new[] { Add<ParticleSystem>("coinEff", fx.transform) };
		fx.resurectionArr = new[] { Add<ParticleSystem>("resurection", fx.transform) };

		// The diamond shop that the gamble opens when diamonds run short: it asks first.
		CashShop shop = Add<CashShop>("CashShop", ui);
		shop.isFirstAsk = true;
		shop.gameObject.SetActive(false);

		// The result board (its own resultWindow, shown by MiniGameManager.KillZombie).
		ResultBoard board = Add<ResultBoard>("ResultBoard", ui);
		Transform b = board.transform;
		// resultWindow is the board's own object, so deactivating it at the end of the builder
		// hides the whole board, rows and buttons included.
		board.resultWindow = board.gameObject;
		board.dialogCashShop = shop;
		// Each row object holds a child label named "Count". gradeNum[0] is the combo count, then
		// Great, Good, Bad and Miss in that order.
		string[] rows = { "Combo", "Great", "Good", "Bad", "Miss" };
		board.gradeNum = new UILabel[5];
		for (int i = 0; i < 5; i++)
			board.gradeNum[i] = Label("Count", Obj(rows[i], b).transform, "");
		board.scoreNum = Label("Count", Obj("Score", b).transform, "");
		board.spriteRank = Add<UISprite>("Rank", b);
		Off(board.spriteRank.gameObject.AddComponent<TweenScale>());
		board.rewardPanel = Obj("Reward", b);
		board.goldNum = Label("Gold", board.rewardPanel.transform, "");
		board.scratchCardNum = Label("ScratchCard", board.rewardPanel.transform, "");
		board.buttonGroup = Obj("Buttons", b);
		board.bonusButtonGroup = Obj("Bonus", board.buttonGroup.transform);
		board.label_dia = Label("Diamond", b, "");
		board.countDown = Label("CountDown", b, "");
		board.oneBonusPriceLabel = Label("Price", Obj("OneMore", board.bonusButtonGroup.transform).transform, "");
		board.allBonusPriceLabel = Label("Price", Obj("All", board.bonusButtonGroup.transform).transform, "");
		// Item i gets the dna item of gunner i, in the same Dan, Larry, Phil, Chelsey, Ben order
		// as gunnerTypes.
		en_slotCompensationItem[] dna = { en_slotCompensationItem.dna_dan, en_slotCompensationItem.dna_larry, en_slotCompensationItem.dna_phil, en_slotCompensationItem.dna_chelsey, en_slotCompensationItem.dna_ben };
		board.itemArray = new BonusCompensationItem[5];
		for (int i = 0; i < 5; i++)
		{
			BonusCompensationItem item = Add<BonusCompensationItem>("Item" + i, b);
			item.itemType = dna[i];
			item.item_get = Add<UISprite>("Get", item.transform);
			item.item_get.gameObject.AddComponent<TweenScale>();
			item.label_itemCount = Label("Count", item.transform, "");
			board.itemArray[i] = item;
		}
		board.gameObject.SetActive(false);
	}

	static void BuildSlashStage()
	{
		GameObject cam = Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		BonusManager mgr = Add<BonusManager>("BonusManager", null);
		mgr.runway = Obj("Runway", null).transform;
		// The pool gets the prefab set up under "BonusStage/BonusZombie" in RegisterBonus.
		Add<BonusZombiePool>("BonusZombiePool", null).zombiePrefab = (GameObject)Resources.Load("BonusStage/BonusZombie");
		Obj("BonusStagePlayer", null, typeof(BonusStagePlayer), typeof(BonusStageUtil));
		// The UI stands off the runway, out of the slash rays.
		Transform ui = Obj("UI Root", null, typeof(UIRoot)).transform;
		ui.position = new Vector3(1000f, 0f, 0f);
		Obj("Finger", ui, typeof(BonusFinger));

		// The HUD. The intro board plays, types its message, shakes the description, then the black
		// background fades out (a tap or 4 s) and its end starts the 30 s.
		BonusStageUI hud = Add<BonusStageUI>("BonusStageUI", ui);
		hud.timeUI = Label("Time", hud.transform, "30");
		hud.watchTweenScale = Off(hud.timeUI.gameObject.AddComponent<TweenScale>());
		hud.goldLabel = Label("Gold", hud.transform, "0");
		hud.watchTween = Off(Add<TweenPosition>("Watch", hud.transform));
		hud.goldtween = Off(Add<TweenPosition>("GoldBar", hud.transform));
		hud.startBoad = Obj("StartBoard", hud.transform);
		// Intro chain: when the start board's scale tween finishes, ShowTypeMessage runs. When the
		// message's alpha tween finishes, StartDescShake runs. The handlers are found by name on
		// hud, so renaming them breaks the chain.
		hud.startBoad.AddComponent<TweenScale>().onFinished.Add(new EventDelegate(hud, "ShowTypeMessage"));
		hud.messageObj = Hidden(Obj("Message", hud.startBoad.transform));
		hud.messageObj.AddComponent<TweenAlpha>().onFinished.Add(new EventDelegate(hud, "StartDescShake"));
		hud.descObject = Hidden(Obj("Desc", hud.startBoad.transform));
		// The BoxCollider gives the black background a hit area. Its fade is disabled at creation
		// and runs only when started.
		hud.blackBGAlpha = Off(Obj("BlackBG", hud.transform, typeof(BoxCollider)).AddComponent<TweenAlpha>());
		// The end of the black fade calls BonusManager.BonusStageStart, the last link of the intro
		// chain.
		hud.blackBGAlpha.onFinished.Add(new EventDelegate(mgr, "BonusStageStart"));
		hud.resultBox = Hidden(Obj("Result", hud.transform));
		// The result box's gold label, effects, card and OK button all start hidden inside the
		// hidden result box.
		hud.goldResult = Hidden(Label("Gold", hud.resultBox.transform, "").gameObject).GetComponent<UILabel>();
		hud.goldEff1 = Hidden(Obj("GoldEff1", hud.resultBox.transform));
		hud.goldEff2 = Hidden(Obj("GoldEff2", hud.resultBox.transform));
		hud.card = Hidden(Obj("Card", hud.resultBox.transform));
		// The OK button calls hud's OnClickConfirmButton.
		hud.button = Hidden(Button("Button_OK", hud.resultBox.transform, hud, "OnClickConfirmButton").gameObject);
	}
}
