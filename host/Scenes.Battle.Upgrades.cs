// Battle_UI's upgrade and economy parts (JOBS B9-B16): the five gunner rows of the gunner tab with
// their "+N" buttons, the skill tab, the rune and zombie-slicer tab, the shop tab (gold for
// diamonds, premium scratch cards, rewarded ads, diamonds and packages), the gunner info dialog
// (grade/evolution and stats tabs), the cash shop, package and boss-kill dialogs, and the wallet
// labels, counters and badges. Buttons are wired as the inspector would (UIButton onClick).
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Index i must match en_gunners value i: the row loop below casts i to en_gunners and takes
	/// its names from this array. The gunner info buttons reuse the same five names in the same
	/// order.
	/// </summary>
	static readonly string[] upGunnerNames = { "DoctorDan", "LumberjackLarry", "FamerPhil", "CheerleaderChelsey", "BabyBen" };

	/// <summary>
	/// Needs BottomUI (with CharacterTab/ScrollView/Grid_items/GunnerUpgradeItem/ItemButton and
	/// TabButtonGroup/Tab0 to Tab3), Finger and TopUI to exist already under ui. Find on a missing
	/// path returns null, and the next member access throws.
	/// </summary>
	static partial void BattleUIUpgrades(Transform ui, DialogManager dm)
	{
		Transform b = ui.Find("BottomUI");
		BottomUIController bottom = b.GetComponent<BottomUIController>();
		Obj("SkillPointParents", ui);
		Obj("RunePointParents", ui);
		// Each skill-point and rune-point copy gets a Label child, and the two parent objects made
		// just above are where such copies can be placed.
		Engine.RegisterPrefab("AnimationPrefab/SkillPoint", p => Obj("Label", p.transform, typeof(UILabel)));
		Engine.RegisterPrefab("AnimationPrefab/RunePoint", p => Obj("Label", p.transform, typeof(UILabel)));

		// ---- gunner tab: Dan's row (made with the tab) and the other four ----
		Transform grid = b.Find("CharacterTab/ScrollView/Grid_items");
		// Dan's row and its button already exist with the tab, so they are found by path rather
		// than created.
		GunnerUpgrade dan = grid.Find("GunnerUpgradeItem").GetComponent<GunnerUpgrade>();
		UpRowParts(dan, grid.Find("GunnerUpgradeItem/ItemButton").gameObject, "DoctorDan");
		// Starts at 1 because index 0, DoctorDan, is the row found above.
		for (int i = 1; i < 5; i++)
		{
			GunnerUpgrade g = Add<GunnerUpgrade>("GunnerUpgradeItem_" + upGunnerNames[i], grid);
			g.gunner = (en_gunners)i;
			UpRowParts(g, Obj("ItemButton_" + upGunnerNames[i], g.transform), upGunnerNames[i]);
		}
		// Tab 0 keeps its existing button and content. It only gets a TabController paying in
		// gold; unlike tabs 1 to 3, UpTab is not called, so no new content, OnClickTab wiring or
		// close sprite is made.
		UpTabController(b.Find("TabButtonGroup/Tab0/Sprite_CharacterTab").gameObject, b.Find("CharacterTab").gameObject, en_wallet.gold);

		// ---- skill tab (skill points), rune and slicer tab, shop tab ----
		GameObject skillTab = UpTab(bottom, b, 1, "SkillTab", en_wallet.skillPoint);
		// The ScrollView/Grid path resolves because UpTab creates ScrollView under the tab and
		// Grid under it.
		Transform skills = skillTab.transform.Find("ScrollView/Grid");
		foreach (en_skill s in Enum.GetValues(typeof(en_skill)))
		{
			SkillUpgrade su = Add<SkillUpgrade>("SkillUpgradeItem_" + s, skills);
			su.skill = s;
			// The split is by enum value: values 0 to 4 become drag skills and anything from 5 up
			// becomes a touch skill. For example, a skill with value 4 is a drag skill and one
			// with value 5 is a touch skill.
			su.skillType = (int)s < 5 ? en_skillType.dragSkill : en_skillType.touchSkill;
			// A null gunner name makes UpRowParts return before building the +10/+100 group.
			UpRowParts(su, Obj("SkillButton_" + s, su.transform), null);
		}
		UpWallet(skillTab.transform, en_wallet.skillPoint);

		GameObject specialTab = UpTab(bottom, b, 2, "SpecialTab", en_wallet.runePoint);
		Transform runes = specialTab.transform.Find("ScrollView/Grid");
		foreach (en_runeSkill r in Enum.GetValues(typeof(en_runeSkill)))
		{
			SpecialUpgrade sp = Add<SpecialUpgrade>("SpecialUpgradeItem_" + r, runes);
			sp.runeSkill = r;
			UpRowParts(sp, Obj("RuneButton_" + r, sp.transform), null);
		}
		// The slicer row goes into the same rune grid, after every rune row, and it takes its
		// Finger from ui/Finger.
		ZombieSlicerUpgrade slicer = Add<ZombieSlicerUpgrade>("ZombieSlicer", runes);
		slicer.finger = ui.Find("Finger").GetComponent<Finger>();
		slicer.lb_title = Obj("Title", slicer.transform, typeof(UILabel), typeof(UILocalize)).GetComponent<UILabel>();
		UpRowParts(slicer, Obj("SlicerButton", slicer.transform), null);
		UpWallet(specialTab.transform, en_wallet.runePoint);

		GameObject shopTab = UpTab(bottom, b, 3, "ShopTab", en_wallet.dia);
		ShopManager shop = shopTab.AddComponent<ShopManager>();
		Transform st = shopTab.transform.Find("ScrollView/Grid");
		shop.diaToGold = Many<UILabel>(3, st, "DiaToGold");
		shop.diaToGoldButtonLabel = Many<UILabel>(3, st, "DiaToGoldButtonLabel");
		shop.diaToGoldButton = new[] { UpButton("Shop_Gold1", st, shop, "OnClickGold1"), UpButton("Shop_Gold2", st, shop, "OnClickGold2") };
		shop.scratchCardButton = new UIButton[3];
		// The names and handlers count from 1: i = 0 gives Shop_ScratchCard1 wired to
		// OnClickScratchCard1.
		for (int i = 0; i < 3; i++)
			shop.scratchCardButton[i] = UpButton("Shop_ScratchCard" + (i + 1), st, shop, "OnClickScratchCard" + (i + 1));
		// The diamond and package buttons are not stored on the shop; only their onClick refers to
		// it.
		for (int i = 1; i <= 5; i++)
			UpButton("Shop_Diamond" + i, st, shop, "OnClickDiamond" + i);
		for (int i = 1; i <= 4; i++)
			UpButton("Shop_Package" + i, st, shop, "OnClickPackage" + i);
		foreach (en_adsType a in new[] { en_adsType.video_diamond, en_adsType.video_scratchCard, en_adsType.video_gold })
		{
			AdsDisplayController ad = Add<AdsDisplayController>("Ad_" + a, st);
			ad.adsType = a;
			ad.buttonColor = new Color[2];
			ad.newIcon = Obj("New", ad.transform);
			// The ad button's UISprite becomes image_button, so each ad type's button image is the
			// sprite on its own AdButton_<type> object.
			ad.image_button = UpButton("AdButton_" + a, ad.transform, ad, "OnClickPlayAd").gameObject.AddComponent<UISprite>();
		}
		UpWallet(shopTab.transform, en_wallet.dia);

		// ---- cash shop (asks first), package popup, boss-kill roulette ----
		CashShop cash = dm.dialog_Shop.AddComponent<CashShop>();
		// isFirstAsk is set here, before the dialog is first opened; AskWindow and shopWindow are
		// the two parts the cash shop moves between.
		cash.isFirstAsk = true;
		cash.AskWindow = Obj("AskWindow", cash.transform);
		cash.shopWindow = Obj("ShopWindow", cash.transform);
		UpButton("CashShop_YES", cash.AskWindow.transform, cash, "OnClickAskWindow_YES");
		UpButton("CashShop_NO", cash.AskWindow.transform, cash, "OnClickAskWindow_NO");
		for (int i = 1; i <= 5; i++)
			UpButton("CashShop_Diamond" + i, cash.shopWindow.transform, cash, "OnClickDiamond" + i);
		UpButton("CashShop_Confirm", cash.shopWindow.transform, cash, "OnClickConfirm");

		PackageItemController pack = dm.dialog_packagePopup.AddComponent<PackageItemController>();
		pack.itemSprite = Add<UISprite>("ItemSprite", pack.transform);
		pack.itemScale = pack.itemSprite.gameObject.AddComponent<TweenScale>();
		pack.itemBG = UpButton("Package_Confirm", pack.transform, pack, "OnClickConfirmButton").gameObject.AddComponent<UISprite>();
		// blackBG is the sprite on the Package_Next button, and it is switched off right after
		// creation.
		pack.blackBG = UpButton("Package_Next", pack.transform, pack, "OnClickItem").gameObject.AddComponent<UISprite>();
		pack.blackBG.gameObject.SetActive(false);

		BossKillPopup boss = dm.dialog_bossKill.AddComponent<BossKillPopup>();
		Transform bt = boss.transform;
		boss.buttonGroup = Obj("ButtonGroup", bt);
		UpButton("BossKill_Confirm", boss.buttonGroup.transform, boss, "OnClickConfirm");
		boss.bonusButtonGroup = Obj("BonusButtonGroup", bt, typeof(UITable));
		UpButton("BossKill_BonusOne", boss.bonusButtonGroup.transform, boss, "OnClickBonus_One");
		boss.button_bonus_all = UpButton("BossKill_BonusAll", boss.bonusButtonGroup.transform, boss, "OnClickBonus_all").gameObject;
		en_slotCompensationItem[] slots = { en_slotCompensationItem.icon_brain, en_slotCompensationItem.dna_dan,
			en_slotCompensationItem.icon_scratchCard2, en_slotCompensationItem.mana_potion, en_slotCompensationItem.icon_sweep };
		// The array is sized from slots, so adding a reward type above also adds a Slot<n> object.
		// Slot i holds slots[i].
		boss.itemArray = new BossKillCompensationItem[slots.Length];
		for (int i = 0; i < slots.Length; i++)
		{
			BossKillCompensationItem it = Add<BossKillCompensationItem>("Slot" + i, bt);
			it.itemType = slots[i];
			it.item_get = Obj("Get", it.transform, typeof(UISprite), typeof(TweenScale)).GetComponent<UISprite>();
			// Each slot's get tween starts disabled.
			it.item_get.GetComponent<TweenScale>().enabled = false;
			boss.itemArray[i] = it;
		}

		// ---- gunner info: gunner buttons, grade (DNA) and stats (brains) tabs, their dialogs ----
		UpGunnerInfo(dm);

		// ---- wallet: diamonds on the top bar, the inventory counters (shown while pressed), badges ----
		TopUIController top = ui.Find("TopUI").GetComponent<TopUIController>();
		top.label_Diamond = Add<UILabel>("Label_Diamond", top.transform);
		// The top bar's diamond label is also the label its DisplayWallet writes to.
		DisplayWallet dia = top.label_Diamond.gameObject.AddComponent<DisplayWallet>();
		dia.walletType = en_wallet.dia;
		dia.displayLabel = top.label_Diamond;
		top.inventory = Obj("Inventory", top.transform);
		// One counter per en_wallet value, named Inven_<value>, each with its own Count label. The
		// whole inventory group is then switched off.
		foreach (en_wallet w in Enum.GetValues(typeof(en_wallet)))
		{
			CheckInven inv = Add<CheckInven>("Inven_" + w, top.inventory.transform);
			inv.payType = w;
			inv.count = Add<UILabel>("Count", inv.transform);
		}
		top.inventory.SetActive(false);
		UpButton("Button_MyInfo", top.transform, top, "OnClickMyInfo");
		top.newGunnerInfo = Obj("NewGunnerInfo", top.transform);
		top.newGunnerInfo.SetActive(false);
		top.newMenu = Obj("NewMenu", top.transform);
		top.newMenu.SetActive(false);
		// The "new" badges are off until the game raises them.
		(top.newCalendar = Obj("newCalendar", top.transform)).SetActive(false);
		(top.newZombieLibrary = Obj("newZombieLibrary", top.transform)).SetActive(false);
		(top.newScrathCard = Obj("newScrathCard", top.transform)).SetActive(false);
		(top.newZombieware = Obj("newZombieware", top.transform)).SetActive(false);
		(top.newGoldZombie = Obj("newGoldZombie", top.transform)).SetActive(false);
	}

	/// <summary>An upgrade row's parts: its button (onClick → OnClickButtonEvent(1)), title, cost label, and for a gunner the "+10"/"+100" group.</summary>
	static void UpRowParts(UpgradeItemController row, GameObject button, string gunnerName)
	{
		// Title and cost sit under the button. The button's existing UISprite is reused if it has
		// one; otherwise one is added.
		row.lb_button_title = Obj("ButtonTitle", button.transform, typeof(UILabel), typeof(UILocalize)).GetComponent<UILabel>();
		row.lb_button_cost = Add<UILabel>("ButtonCost", button.transform);
		row.sp_button_sprite = button.GetComponent<UISprite>() ?? button.AddComponent<UISprite>();
		row.component_button = Button(button, row, "OnClickButtonEvent");
		// Replaces the click's first argument with a parameter bound to the row's defaultLevelUp
		// member, which is read when the click is invoked.
		row.component_button.onClick[0].parameters[0] = new EventDelegate.Parameter(row, "defaultLevelUp");
		if (gunnerName == null)
			return;
		row.multiButtonGroup = Obj("MultiButtons_" + gunnerName, row.transform, typeof(MultiButtonController));
		// For DoctorDan this makes DoctorDan+10 and DoctorDan+100. Each calls the row's
		// OnClickButtonEvent, but its argument is bound to the sub-button's UpgradeCount, so it
		// passes 10 or 100 instead of defaultLevelUp.
		foreach (int n in new[] { 10, 100 })
		{
			GameObject sb = Obj(gunnerName + "+" + n, row.multiButtonGroup.transform, typeof(UISprite));
			SubUpgradeButtonController sub = sb.AddComponent<SubUpgradeButtonController>();
			sub.upgradeItem = row;
			sub.UpgradeCount = n;
			sub.lb_button_title = Add<UILabel>("Title", sb.transform);
			sub.lb_button_cost = Add<UILabel>("Cost", sb.transform);
			sub.sp_button_cost = Add<UISprite>("CostIcon", sb.transform);
			Button(sb, row, "OnClickButtonEvent").onClick[0].parameters[0] = new EventDelegate.Parameter(sub, "UpgradeCount");
		}
		row.multiButtonGroup.SetActive(false);
	}

	/// <summary>A button named name under parent whose onClick calls target.method().</summary>
	static UIButton UpButton(string name, Transform parent, MonoBehaviour target, string method)
	{
		// No extra arguments are passed to Button, so the handler is wired with its defaults.
		return Button(Obj(name, parent), target, method);
	}

	/// <summary>Bottom tab i: its content (ScrollView/Grid), the tab button's onClick (open/close) and its "new" badge.</summary>
	static GameObject UpTab(BottomUIController bottom, Transform b, int i, string name, en_wallet pay)
	{
		// For example, i = 3 finds TabButtonGroup/Tab3/TabButton3 and renames it Sprite_ShopTab,
		// so later lookups must use the new name.
		GameObject button = b.Find("TabButtonGroup/Tab" + i + "/TabButton" + i).gameObject;
		button.name = "Sprite_" + name;
		GameObject tab = Obj(name, b);
		UIScrollView scroll = Add<UIScrollView>("ScrollView", tab.transform);
		Obj("Grid", scroll.transform, typeof(UITable));
		Button(button, bottom, "OnClickTab", button, button.GetComponent<TweenScale>(), tab, scroll);
		// The tab's close sprite sends the same four arguments as the tab button, so OnClickTab
		// receives identical input from either one.
		Button(Obj("Sprite_close_" + name, tab.transform), bottom, "OnClickTab", button, button.GetComponent<TweenScale>(), tab, scroll);
		UpTabController(button, tab, pay);
		// The tab is switched off only after its content and wiring exist, and it is returned so
		// the caller can fill its grid.
		tab.SetActive(false);
		return tab;
	}

	static void UpTabController(GameObject button, GameObject tab, en_wallet pay)
	{
		// The TabController sits on the tab button itself, with its New badge as a child.
		TabController tc = button.AddComponent<TabController>();
		tc.currentTab = tab;
		tc.payType = pay;
		tc.newIcon = Add<UISprite>("New", button.transform);
	}

	static void UpWallet(Transform tab, en_wallet w)
	{
		DisplayWallet d = Add<DisplayWallet>("Wallet_" + w, tab);
		d.walletType = w;
		// The wallet's label is a UILabel on the DisplayWallet's own object, Wallet_<value>.
		d.displayLabel = d.gameObject.AddComponent<UILabel>();
	}

	static void UpGunnerInfo(DialogManager dm)
	{
		GunnerInfo info = dm.dialog_gunnerInfo;
		Transform t = info.transform;
		UpButton("GunnerInfo_Close", t, dm, "DisableGunnerInfo");
		info.gunnerNEW = new GameObject[5];
		info.gunnerButton = new UISprite[5];
		info.selectFrame = new UISprite[5];
		for (int i = 0; i < 5; i++)
		{
			UIButton gb = UpButton(upGunnerNames[i], t, info, "OnClickGunner");
			// Sets the first argument to the gunner button's own object, so OnClickGunner receives
			// the button that was pressed.
			gb.onClick[0].parameters[0].obj = gb.gameObject;
			info.gunnerButton[i] = gb.gameObject.AddComponent<UISprite>();
			info.gunnerNEW[i] = Obj("New", gb.transform);
			info.selectFrame[i] = Add<UISprite>("Select", gb.transform);
		}

		// Grade tab: five grade buttons (OnClickGrade(button name)), stars, prices, a model per grade.
		StarLevelUpTab star = Add<StarLevelUpTab>("StarLevelUpTab", t);
		info.starLevelUpTab = star;
		info.starUpTab = star.gameObject;
		info.starUpTabButton = UpButton("StarUpTabButton", t, info, "OnClickStarUpTab").gameObject.AddComponent<UISprite>();
		Transform s = star.transform;
		star.gunnerInfo = info;
		star.evolutionEffectPrefab = Obj("EvolutionEffect", s, typeof(ParticleSystem));
		star.evolutionBlackBG = Add<UISprite>("EvolutionBlackBG", s);
		star.evolutionBlackBG.gameObject.SetActive(false);
		star.grid_subGrade = Many<UIWidget>(5, s, "SubGrade");
		// The lists start empty and the loop below adds one entry to each per grade. Index i
		// therefore refers to the same grade button in all of them.
		star.starList = new System.Collections.Generic.List<GameObject>();
		star.buttonList = new System.Collections.Generic.List<GradeButtonControl>();
		star.label_grade = new System.Collections.Generic.List<UILabel>();
		star.label_master = new System.Collections.Generic.List<GameObject>();
		star.priceGroup = new System.Collections.Generic.List<GameObject>();
		star.label_priceList = new System.Collections.Generic.List<UILabel>();
		star.sprite_priceIcon = new System.Collections.Generic.List<UISprite>();
		for (int i = 0; i < 5; i++)
		{
			star.starList.Add(Obj("Star" + i, s));
			UIButton gb = UpButton("Button_grade" + (i + 1), s, star, "OnClickGrade");
			// The argument is bound to the button object's name, so pressing the third button
			// passes "Button_grade3" to OnClickGrade.
			gb.onClick[0].parameters[0] = new EventDelegate.Parameter(gb.gameObject, "name");
			GradeButtonControl gc = gb.gameObject.AddComponent<GradeButtonControl>();
			gc.button = gb.gameObject.AddComponent<UISprite>();
			star.buttonList.Add(gc);
			star.label_grade.Add(Add<UILabel>("Grade", gb.transform));
			star.label_master.Add(Obj("Master", gb.transform));
			GameObject price = Obj("Price", gb.transform);
			star.priceGroup.Add(price);
			star.label_priceList.Add(Add<UILabel>("PriceLabel", price.transform));
			star.sprite_priceIcon.Add(Add<UISprite>("PriceIcon", price.transform));
		}
		star.GunnerGroup = Obj("GunnerGroup", s).transform;
		// Each gunner gets five inactive models named <gunner>Model0 to <gunner>Model4. The stats
		// tab repeats the same names under its own GunnerGroup.
		star.DanPrefabArr = UpModels(star.GunnerGroup, "Dan");
		star.LarryPrefabArr = UpModels(star.GunnerGroup, "Larry");
		star.PhilPrefabArr = UpModels(star.GunnerGroup, "Phil");
		star.ChelseyPrefabArr = UpModels(star.GunnerGroup, "Chelsey");
		star.BenPrefabArr = UpModels(star.GunnerGroup, "Ben");
		UpButton("Evolution_YES", dm.dialog_gunnerEvolution.transform, star, "OnEvolutionGunner");
		UpButton("Evolution_NO", dm.dialog_gunnerEvolution.transform, star, "OnCancelEvolution");

		// Stats tab: all-stats upgrade with zombie brains, and the reset (asks first).
		StatsLevelUpTab stats = Add<StatsLevelUpTab>("StatsLevelUpTab", t);
		info.statsLevelUpTab = stats;
		info.statsUpTab = stats.gameObject;
		info.statsUpTabButton = UpButton("StatsUpTabButton", t, info, "OnClickStatsUpTab").gameObject.AddComponent<UISprite>();
		stats.gunnerInfo = info;
		stats.levelUpEff = Obj("LevelUpEffect", stats.transform, typeof(ParticleSystem));
		stats.GunnerGroup = Obj("GunnerGroup", stats.transform).transform;
		stats.DanGunPrefabArr = UpModels(stats.GunnerGroup, "Dan");
		stats.LarryGunPrefabArr = UpModels(stats.GunnerGroup, "Larry");
		stats.PhilGunPrefabArr = UpModels(stats.GunnerGroup, "Phil");
		stats.ChelseyGunPrefabArr = UpModels(stats.GunnerGroup, "Chelsey");
		stats.BenGunPrefabArr = UpModels(stats.GunnerGroup, "Ben");
		UpButton("Stats_AllUpgrade", stats.transform, stats, "OnClickStatsAllUpgrade");
		UpButton("Stats_Reset", stats.transform, stats, "OnClickResetStats");
		UpButton("StatsReset_YES", dm.dialog_myInfoAskResetStats.transform, stats, "OnClickConfirm");
		UpButton("StatsReset_NO", dm.dialog_myInfoAskResetStats.transform, stats, "OnClickCancel");
		// The stats tab is switched off while the grade tab stays active, so gunner info opens
		// with grades showing.
		stats.gameObject.SetActive(false);
	}

	static GameObject[] UpModels(Transform group, string gunner)
	{
		// The array always has five entries, one per grade, and every model starts inactive.
		GameObject[] r = new GameObject[5];
		for (int g = 0; g < 5; g++)
		{
			r[g] = Obj(gunner + "Model" + g, group);
			r[g].SetActive(false);
		}
		return r;
	}
}
