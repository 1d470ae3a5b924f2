/*
 * Checks gunner, stat, grade, skill, rune and slicer upgrades, the shop and store, rewarded ads,
 * the boss-kill roulette, the radio ticker and the wallet labels by driving the game with step
 * commands. Wallet builds each starting state. Its first call plays to the battle, clears every
 * tip box, saves and caches the prefs file as a template. Later calls reset the engine, restore
 * that template, apply the edit to the stored StageData and launch again. Press taps a named
 * object, releases and waits two frames. Moved compares wallet changes and allows for kill
 * payouts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigNumbers;
using UnityEngine;
using Xunit;

/// <summary>Upgrades and the economy (JOBS B9-B16, B38), run from the host as a player.</summary>
public class EconomyTests : GameRun
{
	/// <summary>
	/// Dismisses the notice shown on launch.
	/// </summary>
	const string Confirm = "call:NoticeManager.OnClickConfrim";

	/// <summary>
	/// The named target chooses what is touched; the 0,0 position is passed along with it.
	/// </summary>
	static string Tap(string name) { return "touch:0,0:" + name; }

	/// <summary>
	/// Static, so it is shared by every test in the class and only the first Wallet call plays
	/// through.
	/// </summary>
	static string template;

	/// <summary>A returning player (tip boxes seen) whose save holds the wallet that set writes (setup only), back in the battle.</summary>
	Player Wallet(Action<StageData> set)
	{
		string file = Path.Combine(prefsDir, "prefs.json");
		if (template == null)
		{
			ToBattle();
			// The tip boxes close the bottom tabs when they show.
			foreach (en_tutoBoxType t in Enum.GetValues(typeof(en_tutoBoxType)))
				UnityEngine.Object.FindObjectOfType<TutoUtil>().ClearTuto(t);
			Singleton<GameManager>.GetInstance.SaveCurrentData();
			template = File.ReadAllText(file);
		}
		// CreateDirectory makes sure the folder exists before the template is written back after
		// the reset.
		Engine.Reset();
		Directory.CreateDirectory(prefsDir);
		File.WriteAllText(file, template);
		// The restored save is read back through PlayerPrefs, edited, and stored again under the
		// same key before the launch.
		AllData d = GameDataManager.Deserialize<AllData>(PlayerPrefs.GetString("gamedatas"));
		set(d.stageData);
		PlayerPrefs.SetString("gamedatas", GameDataManager.Serialize(d));
		Start("frames:300", Confirm, "frames:30");
		return Player;
	}

	void Press(string name) { Steps(Tap(name), "release", "frames:2"); }

	/// <summary>The wallet moved by change; the gunners' kill payouts (a few gold a zombie) may land meanwhile.</summary>
	static void Moved(BigNumber before, BigNumber change, BigNumber after)
	{
		// The change must land between change and change + 30. For example, before 1000 and change
		// -500 allow after in [500, 530].
		Assert.InRange(long.Parse(after.ToIntString()) - long.Parse(before.ToIntString()), long.Parse(change.ToIntString()), long.Parse(change.ToIntString()) + 30);
	}

	[Fact]
	public void GunnerUnlockAndPlusTenLevelUpChargeGoldAndGiveASkillPoint()
	{
		Wallet(s => s.gold = "100000");
		Gunner dan = Player.listGunner[0], larry = Player.listGunner[1];
		Press("Sprite_CharacterTab");
		Steps("frames:30");
		BigNumber gold = Player.gold;
		Press("ItemButton_LumberjackLarry");
		Assert.Equal(1, larry.level);
		// Larry's unlock costs 500 gold.
		Moved(gold, -500, Player.gold);
		Assert.Equal("upgrade", GameObject.Find("ItemButton_LumberjackLarry/ButtonTitle").GetComponent<UILabel>().text);

		// A second tap within a second opens the "+N" group; "+10" is priced for ten levels.
		int level = dan.level;
		BigNumber sp = Player.skillPoint;
		Press("ItemButton");
		Press("ItemButton");
		Assert.Equal(level + 2, dan.level);
		gold = Player.gold;
		// The sum starts at the row's level after the two taps, so ten levels cost baseCost ×
		// coefficient^(level + i) for i = 0..9.
		BigNumber expected = 0;
		GunnerUpgrade row = UnityEngine.Object.FindObjectOfType<GunnerUpgrade>();
		for (int i = 0; i < 10; i++)
			expected += row.baseCost * row.coefficient_gold.Pow(row.level + i);
		Press("DoctorDan+10");
		Assert.Equal(level + 12, dan.level);
		Assert.Equal("Lv." + (level + 12), row.lb_level.text);
		// Each level is charged in whole gold, as the button priced it.
		Moved(gold, 0 - expected, Player.gold);
		// These twelve levels gave exactly one skill point.
		Assert.Equal((sp + 1).ToIntString(), Player.skillPoint.ToIntString());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TooLittleGoldKeepsTheUpgradeButtonOff()
	{
		// 10 gold is under the 500 unlock.
		Wallet(s => s.gold = "10");
		Press("Sprite_CharacterTab");
		Steps("frames:30");
		Press("ItemButton_LumberjackLarry");
		Assert.Equal(0, Player.listGunner[1].level);
		Assert.Equal("10", Player.gold.ToIntString());
		// "btn1" is the sprite for the off button.
		Assert.Equal("btn1", GameObject.Find("ItemButton_LumberjackLarry").GetComponent<UISprite>().spriteName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StatsUpgradeWithBrainsThenResetAllStats()
	{
		Wallet(s => { s.zombieBrain = "1000"; s.diamond = "100"; });
		Gunner dan = Player.listGunner[0];
		Steps("call:TopUIController.OnClickMyInfo", "frames:2");
		Press("StatsUpTabButton");
		Press("Stats_AllUpgrade");
		Assert.Equal(1, dan.level_Stats);
		// One stats upgrade costs 50 brains: 1000 → 950, also shown as "x950".
		Assert.Equal("950", Player.zombieBrain.ToIntString());
		Assert.Equal("x950", Singleton<StatsLevelUpTab>.GetInstance.countBrain.text);
		Press("Stats_Reset");
		Assert.True(Dialogs.dialog_myInfoAskResetStats.activeSelf);
		Press("StatsReset_YES");
		Assert.Equal(0, dan.level_Stats);
		Assert.False(Dialogs.dialog_myInfoAskResetStats.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GradeUpAndEvolutionSpendDna()
	{
		Wallet(s => s.gunnerDNA[0] = "1000");
		Gunner dan = Player.listGunner[0];
		Steps("call:TopUIController.OnClickMyInfo", "frames:2");
		for (int i = 0; i < 5; i++)
			Press("Button_grade1");
		Assert.Equal(5, dan.grade_sub);
		// Each grade step costs 15 DNA more than the last, from 30 to 90, for 300 in all: 1000 →
		// 700.
		Assert.Equal((1000 - 30 - 45 - 60 - 75 - 90).ToString(), Player.gunnerDNA[0].ToIntString());
		Press("Button_grade2");
		Assert.True(Dialogs.dialog_gunnerEvolution.activeSelf);
		Press("Evolution_YES");
		// Closed during the animation, the gunner still evolves.
		Press("GunnerInfo_Close");
		Steps("frames:200");
		Assert.Equal(en_gunnersGrade.advanced, dan.grade);
		// Evolution takes 120 more: 700 → 580.
		Assert.Equal((700 - 120).ToString(), Player.gunnerDNA[0].ToIntString());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SkillRuneAndSlicerUpgrades()
	{
		// The stored specialPoint loads as Player.skillPoint: 3, less 1 for the skill, gives 2.
		Wallet(s => { s.specialPoint = "3"; s.runePoint = "2"; s.gold = "1000"; });
		Press("Sprite_SkillTab");
		Steps("frames:30");
		Press("SkillButton_d_Fire");
		Assert.Equal(1, Player.listSkill[(int)en_skill.d_Fire].level);
		Assert.Equal("2", Player.skillPoint.ToIntString());
		Press("Sprite_SpecialTab");
		Steps("frames:30");
		Press("RuneButton_maxMana");
		Assert.Equal(1, Player.maxManaLevel);
		Assert.Equal("1", Player.runePoint.ToIntString());
		Finger finger = Singleton<Finger>.GetInstance;
		int level = finger.level;
		// The cost is read before the press, since the level changes it.
		BigNumber gold = Player.gold, cost = UnityEngine.Object.FindObjectOfType<ZombieSlicerUpgrade>().cost;
		Press("SlicerButton");
		Assert.Equal(level + 1, finger.level);
		Moved(gold, 0 - cost, Player.gold);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShopTradesDiamondsAndTheStoreGivesOnlyWhatWasPaid()
	{
		Wallet(s => s.diamond = "200");
		Press("Sprite_ShopTab");
		Steps("frames:30");
		ShopManager shop = Singleton<ShopManager>.GetInstance;
		BigNumber gold = Player.gold, card = Player.premiumScratchCard;
		Press("Shop_Gold1");
		Assert.Equal("190", Player.diamond.ToIntString());
		// 10 diamonds buy the gold in diaToGold_gold[1].
		Moved(gold, shop.diaToGold_gold[1], Player.gold);
		Press("Shop_ScratchCard1");
		// The scratch card pack costs 100 diamonds: 190 → 90.
		Assert.Equal("90", Player.diamond.ToIntString());
		Assert.Equal((card + 1).ToIntString(), Player.premiumScratchCard.ToIntString());

		// Stopped in finally, so the server is shut down even when an assertion fails.
		GameServer.CouponServer server = GameServer.CouponServer.Start();
		try
		{
			// Without a paid mark, the purchase adds nothing.
			Press("Shop_Diamond1");
			Steps("frames:30");
			Assert.Equal("90", Player.diamond.ToIntString());
			Purchasing.Store.MarkNextPurchasePaid("dia_50");
			Press("Shop_Diamond1");
			// Polls up to 100 times at 5 frames each for the 50 diamonds.
			for (int i = 0; i < 100 && Player.diamond.ToIntString() == "90"; i++)
				Steps("frames:5");
			Assert.Equal("140", Player.diamond.ToIntString());

			// Package 3: 200 diamonds, 10 scratch cards and two zombieware, shown one tap at a time.
			int wares = Player.zwCount.Values.Sum();
			Purchasing.Store.MarkNextPurchasePaid("package_3");
			Press("Shop_Package3");
			for (int i = 0; i < 100 && !Dialogs.dialog_packagePopup.activeSelf; i++)
				Steps("frames:5");
			// The package adds 200 diamonds: 140 → 340.
			Assert.Equal("340", Player.diamond.ToIntString());
			Press("Package_Confirm");
			// Four Next taps step through the shown items and close the popup.
			for (int i = 0; i < 4; i++)
				Press("Package_Next");
			Assert.False(Dialogs.dialog_packagePopup.activeSelf);
			Assert.Equal(wares + 2, Player.zwCount.Values.Sum());
		}
		finally
		{
			server.Stop();
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RewardedAdsPayThenCoolDown()
	{
		Wallet(s => { });
		Press("Sprite_ShopTab");
		Steps("frames:30");
		BigNumber dia = Player.diamond, cards = Player.normalScratchCard, gold = Player.gold;
		Press("AdButton_video_diamond");
		Press("AdButton_video_scratchCard");
		Press("AdButton_video_gold");
		Assert.Equal((dia + AdManager.AD_DIAMOND).ToIntString(), Player.diamond.ToIntString());
		Assert.Equal((cards + AdManager.AD_SCRATCHCARD).ToIntString(), Player.normalScratchCard.ToIntString());
		Moved(gold, 500, Player.gold);
		// The timer reads just under ten minutes, and a second tap pays nothing.
		Assert.StartsWith("09:5", GameObject.Find("Ad_video_diamond/label_time").GetComponent<UILabel>().text);
		Press("AdButton_video_diamond");
		Assert.Equal((dia + AdManager.AD_DIAMOND).ToIntString(), Player.diamond.ToIntString());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BossKillRouletteRerollsForDiamondsAndCountsDown()
	{
		Wallet(s => s.diamond = "6");
		BossKillPopup popup = Dialogs.dialog_bossKill.GetComponent<BossKillPopup>();
		// slots lists five reward counters; won counts how many rose above their start.
		Func<BigNumber[]> slots = () => new[] { Player.zombieBrain, Player.gunnerDNA[0], Player.normalScratchCard, Player.manaPotion, Player.clearTicket };
		BigNumber[] start = slots();
		Func<int> won = () => slots().Where((v, i) => v > start[i]).Count();
		// The dialog is started directly, with no boss kill.
		Dialogs.StartCoroutine(Dialogs.EnabledBossKillDialog());
		Steps("frames:210");
		Assert.True(Dialogs.dialog_bossKill.activeSelf);
		Assert.Equal(1, won());
		Assert.Equal("00:30", popup.countDown.text);
		Press("BossKill_BonusOne");
		Steps("frames:200");
		// 6 diamonds went to 1, so the first re-roll cost 5.
		Assert.Equal("1", Player.diamond.ToIntString());
		Assert.Equal(2, won());
		// The next re-roll costs 7: too few diamonds opens the cash shop (asking first).
		Press("BossKill_BonusOne");
		Assert.True(Dialogs.dialog_Shop.activeSelf);
		Press("CashShop_NO");
		Assert.False(Dialogs.dialog_Shop.activeSelf);
		Steps("frames:300");
		// 300 frames later the 30-second countdown reads in the twenties, and 700 more close it.
		Assert.StartsWith("00:2", popup.countDown.text);
		Steps("frames:700");
		Assert.False(Dialogs.dialog_bossKill.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RadioTickerScrollsMessageKeysOffOneAfterAnotherAndItsButtonRaisesTheBar()
	{
		ToBattle();
		TopUIController top = Singleton<TopUIController>.GetInstance;
		UILabel label = top.broadcastRadio.GetComponent<RadioControl>().radioText;
		// The first text is recorded at once. After that, a message is recorded each time the
		// label jumps right to restart.
		List<string> shown = new List<string> { label.text };
		float lastX = label.transform.localPosition.x;
		// 30 s: a message crosses the 600-unit strip at 100 units a second, then the next starts at the right end.
		for (int i = 0; i < 900; i++)
		{
			Steps("frames:1");
			if (label.transform.localPosition.x > lastX)
				shown.Add(label.text);
			lastX = label.transform.localPosition.x;
		}
		Assert.InRange(shown.Count, 4, 6);
		// Every message is shown as its key.
		Assert.All(shown, s => Assert.Matches("^radio_(diary|fun|gunner|tip)_[0-9]+$", s));
		Assert.True(shown.Distinct().Count() > 1);

		Steps("touch:0,0:radioButton", "release");
		// Each radio tap toggles the top bar between raised by 30 and back at zero.
		Assert.Equal(Vector3.up * 30f, top.transform.localPosition);
		Steps("touch:0,0:radioButton", "release");
		Assert.Equal(Vector3.zero, top.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WalletLabelsCountersAndBadges()
	{
		// specialPoint is 0, so the skill tab badge stays off.
		Wallet(s => { s.diamond = "42"; s.gold = "100000"; s.zombieBrain = "7"; s.specialPoint = "0"; });
		Steps("frames:30");
		Assert.Equal("42", GameObject.Find("Label_Diamond").GetComponent<UILabel>().text);
		Steps("call:TopUIController.OnPressInven", "frames:2");
		Assert.Equal("7", GameObject.Find("Inven_zombieBrain/Count").GetComponent<UILabel>().text);
		Assert.Equal(Player.GetGold(), GameObject.Find("Inven_gold/Count").GetComponent<UILabel>().text);
		Steps("call:TopUIController.OnReleaseInven", "frames:2");
		// Releasing hides the inventory again.
		Assert.Null(GameObject.Find("Inven_gold"));
		Assert.True(GameObject.Find("Sprite_CharacterTab/New").GetComponent<UISprite>().enabled);
		Assert.False(GameObject.Find("Sprite_SkillTab/New").GetComponent<UISprite>().enabled);
		// 100 more brains light the gunner info badge.
		Player.AddZombieBrain(100);
		Assert.True(Singleton<TopUIController>.GetInstance.newGunnerInfo.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
