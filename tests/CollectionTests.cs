/*
 * Drives the game through GameRun's step commands to check the collection features: achievements,
 * the zombie library, zombieware, the calendar and time machine, scratch cards and gold zombie
 * pieces. Play and AtDay12 build each starting state by playing into the battle, quitting, editing
 * the stored save and launching again. Steps then act through "call:", "touch:", "drag:" and
 * "frames:" commands, and the assertions read the live scene objects and the Player counters.
 * Scratch, Held and ConfirmPays work together: a card is scratched, the held count of the shown
 * reward is read, the card is confirmed and the count is read again.
 */
using System;
using System.Linq;
using BigNumbers;
using UnityEngine;
using Xunit;

/// <summary>JOBS D20-D25: achievements, zombie library, zombieware, gold zombie pieces, calendar, scratch cards.</summary>
public class CollectionTests : GameRun
{

	/// <summary>That player's save, changed by edit (and Dan hired), launched again for frames of play.</summary>
	void Play(int frames, Action<StageData> edit = null)
	{
		// The run is quit before ReadSave, so the edit is made to the stored data and is picked up
		// by the next Start.
		ToBattle(true);
		Engine.Quit();
		AllData d = ReadSave();
		// Level 1 hires the first gunner; in EconomyTests a gunner at level 0 is the one still to
		// unlock.
		d.gunnerData.gunnerSaveArr[0].level = 1;
		// edit is optional: with null, the save is launched again unchanged.
		edit?.Invoke(d.stageData);
		WriteSave(d);
		// The notice shown on launch is confirmed first. Play(0) passes "frames:0", so nothing
		// more runs.
		Start("frames:200", "call:NoticeManager.OnClickConfrim", "frames:" + frames);
	}

	[Fact]
	public void AchievementCountsFromPlayPayADiamondPerPhaseAndAreSaved()
	{
		// Each entry holds the count, then the phase. It is seeded at 30 in phase 1, whose goal is
		// 40, so 900 frames of kills can cross that goal.
		Play(900, s => s.achivementDict["killCount"] = new[] { "30", "1" });
		AchievementsManager am = Singleton<AchievementsManager>.GetInstance;
		Steps("call:TopUIController.OnClickArchivement", "frames:2");
		AchievementsItem kills = am.achivementItemArr[(int)en_achievememtId.killCount];
		// n is read from the manager, so the later checks follow whatever count the play reached.
		int n = int.Parse(am.achivementDict["killCount"][0].ToIntString());
		Assert.Equal(n + "/40", kills.lb_progressText.text);
		Assert.True(n >= 40);
		Assert.True(am.achievIcon.transform.GetChild(0).gameObject.activeSelf);
		// A full alpha on the diamond group marks the reward as ready to take.
		Assert.Equal(1f, kills.receiveDiaGroup.GetComponent<UIWidget>().alpha);

		// Taking the reward subtracts 40 from the count and sets the goal to 80. For example, n =
		// 47 then shows "7/80".
		kills.OnReceiveButton();
		Steps("frames:1", "call:AchievementsManager.OnClickCloseButton");
		Assert.Equal((BigNumber)1, Player.diamond);
		Assert.Equal((n - 40) + "/80", kills.lb_progressText.text);
		Assert.Equal("10", am.lableScore.text);
		// The panel stays while the diamond flies (2 s), then closes.
		Assert.True(Dialogs.dialog_achievements.activeSelf);
		Steps("frames:65", "call:AchievementsManager.OnClickCloseButton");
		Assert.False(Dialogs.dialog_achievements.activeSelf);

		// Saved, quit and relaunched: the count may still grow during the 5 frames after launch,
		// so only saved[0] >= n holds. The phase was stored as 2.
		Steps("call:GameManager.SaveCurrentData");
		Engine.Quit();
		Start("frames:200", "call:NoticeManager.OnClickConfrim", "frames:5");
		BigNumber[] saved = Singleton<AchievementsManager>.GetInstance.achivementDict["killCount"];
		Assert.True(saved[0] >= n);
		Assert.Equal((BigNumber)2, saved[1]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KillsFillTheZombieLibraryAndEachNewZombiePaysADiamond()
	{
		Play(600);
		Assert.NotEqual(en_boyZombie.None, Player.zlBoyZombie);
		TopUIController top = Singleton<TopUIController>.GetInstance;
		Assert.True(top.newZombieLibrary.activeSelf);
		Steps("call:TopUIController.OnClickZombieLibrary", "frames:2");
		ZombieLibItem boys = GameObject.Find("Page_BoyZombie").GetComponent<ZombieLibItem>();
		// The label counts the active boy zombie entries out of 13.
		int seen = boys.zombie.Count(z => z.activeSelf);
		Assert.Equal("zombieSample " + seen + "/13", boys.sampleCount.text);

		// Gathers the active diamond buttons on every library page. Each tap pays one diamond, so
		// the total must equal the number of buttons.
		GameObject[] dias = UnityEngine.Object.FindObjectsOfType(typeof(ZombieLibItem)).Cast<ZombieLibItem>().SelectMany(p => p.diaArr).Where(d => d.activeInHierarchy).ToArray();
		foreach (GameObject d in dias)
			Steps("touch:0,0:" + d.name, "release", "frames:15");
		Steps("call:DialogManager.DisableZombieLibrary", "frames:1");
		Assert.Equal((BigNumber)dias.Length, Player.diamond);
		// Once every shown diamond is claimed, the claimed record matches the seen record.
		Assert.Equal(Player.zlBoyZombie, Player.zlBoyZombieDia);
		Assert.False(top.newZombieLibrary.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ZombiewareIsListedWithItsCountAndRaisesTheSlashMultiplier()
	{
		ToBattle(true);
		// Two copies of the same ware, so one item with a count of 2.
		Player.AddZombieware(new ZombieWareInfo("Ointment", en_zombieWareType.MEDICINES));
		Player.AddZombieware(new ZombieWareInfo("Ointment", en_zombieWareType.MEDICINES));
		Steps("frames:10");
		// A half gauge's bonus doubled by the two: 1 + 0.5 x 2.
		Singleton<Finger>.GetInstance.GageUpdate(0.5f);
		Assert.Equal("2.0", Singleton<Finger>.GetInstance.label_dmg.text);

		Steps("call:TopUIController.OnClickZombieWare", "frames:2");
		ZombieWare page = GameObject.Find("Page_MEDICINES").GetComponent<ZombieWare>();
		// The listed items start from the enum's second value, so Ointment's slot is its enum
		// position minus one. Sprite names number from 1.
		int i = Array.IndexOf(Enum.GetValues(typeof(en_zwMedicines)), en_zwMedicines.Ointment) - 1;
		UISprite item = page.zombieWareButton[i];
		Assert.Equal("zw_Medicines_" + (i + 1), item.spriteName);
		// Two lit level sprites, one for each copy held.
		Assert.Equal(2, page.zombieWareLevelGroup[i].levelSprite.Count(s => s.spriteName == "icon_warelevel"));
		Assert.True(page.spriteNoti[i].gameObject.activeSelf);
		// Opening the item's dialog clears its notice, so after closing, the notice list and the
		// badge are empty.
		Steps("touch:0,0:" + page.name + "/" + item.name, "release");
		Assert.Equal("zw_Medicines_" + (i + 1) + "_title", UnityEngine.Object.FindObjectOfType<ZombieWareDialog>().itemName.text);
		Steps("call:DialogManager.DisableZombieWare", "frames:1");
		Assert.Empty(Player.zwNotiList);
		Assert.False(Singleton<TopUIController>.GetInstance.newZombieware.activeSelf);
		Assert.Equal(2, Player.zwCount["Ointment"]);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Day 12 (past the time machine's day 11), the highest reached, with the diamonds given.</summary>
	void AtDay12(int diamonds, int finger = 1)
	{
		// Resets the stage data to a fresh day 12: wave 1, zero counts, the spawn list rebuilt for
		// day 12 and no zombies on the field. The diamonds are stored as a string.
		Play(5, s =>
		{
			s.fingerlevel = finger;
			s.day = s.highestDay = 12;
			s.currentWave = 1;
			s.zombieSpawnCount = s.killZombieCount = 0;
			s.listSpawnSeq = Stage._stageInfo.GetZombieList(12);
			s.listStageZombie.Clear();
			s.diamond = diamonds.ToString();
		});
	}

	/// <summary>
	/// Cell i is the i-th child cell of Grid_day. Date reads the number shown in that cell.
	/// </summary>
	static ItemDay Cell(int i) { return GameObject.Find("Grid_day/Day" + i).GetComponent<ItemDay>(); }

	static string Date(int i) { return Cell(i).transform.Find("date").GetComponent<UILabel>().text; }

	[Fact]
	public void CalendarLaysOutTheYearTimeTravelsAndSkipsDaysWithClearTickets()
	{
		AtDay12(10);
		CalendarUIcontroller cal = UnityEngine.Object.FindObjectOfType<CalendarUIcontroller>();
		Steps("call:TopUIController.OnClickCalender", "frames:1");
		Assert.Equal("January", cal.monthTextLabel.text);
		Assert.Equal("- DAY 12 -", cal.currentDay.text);
		// Each month's first day sits in the column of its weekday in the game's year (2055).
		for (int m = 1; m <= 12; m++)
		{
			Steps("call:CalendarUIinput.OnClickMonth:" + m);
			// The grid holds 42 cells. The index of the cell showing "1" must equal DayOfWeek,
			// which counts from Sunday as 0.
			Assert.Equal((int)new DateTime(2055, m, 1).DayOfWeek, Enumerable.Range(0, 42).First(i => Date(i) == "1"));
		}

		// The expected brains are computed before the travel, because the travel pays its brains.
		BigNumber brain = Player.zombieBrain + Player.TimeTravelZombieBrain();
		Steps("call:CalendarUIinput.OnClickMonth:1", "call:CalendarUIinput.OnClickTimeMachine", "frames:1");
		Assert.True(Dialogs.dialog_Timetravel.activeSelf);
		Steps("call:TimeTravelPopup.OnClickYES", "frames:400");
		Assert.Equal(1, Stage.currentDay);
		Assert.Equal(12, Stage.highestDay);
		// 10 diamonds went to 0, so the time machine cost 10. The next test shows that 9 is
		// refused.
		Assert.Equal((BigNumber)0, Player.diamond);
		Assert.Equal((BigNumber)2, Player.clearTicket);
		Assert.Equal(brain, Player.zombieBrain);

		// Two tickets reach day 2 (January 2055 starts on a Friday: cell 5 is day 1).
		Steps("call:TopUIController.OnClickCalender", "frames:1", "call:CalendarUIinput.OnClickClearTicket");
		// Day 2's cell shows the ticket icon, because the two tickets reach it. Day 3's cell shows
		// the diamond icon instead.
		Assert.Equal("icon_sweep", Cell(6).clearIcon.spriteName);
		Assert.Equal("icon_diamond", Cell(7).clearIcon.spriteName);
		BigNumber gold = Player.gold;
		Steps("touch:0,0:Grid_day/Day6", "release");
		Assert.Equal("2", UnityEngine.Object.FindObjectOfType<ClearTicketDialog>().boomCount.text);
		Steps("call:CalendarUIinput.OnClickYes", "frames:300");
		// Clearing up to day 2 spends both tickets and leaves the player on day 3, with the
		// skipped days' gold paid.
		Assert.Equal(3, Stage.currentDay);
		Assert.Equal((BigNumber)0, Player.clearTicket);
		Assert.True(Player.gold > gold);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TimeMachineAtTheHighestDayAsksForDiamondsFirst()
	{
		AtDay12(9);
		Steps("call:TopUIController.OnClickCalender", "frames:1", "call:CalendarUIinput.OnClickTimeMachine", "frames:1");
		// The notice shows the message key itself. The day and the diamonds stay as they were.
		Assert.Equal("diamond_fail", Dialogs.notiMSG.text);
		Assert.False(Dialogs.dialog_Timetravel.activeSelf);
		Assert.Equal(12, Stage.currentDay);
		Assert.Equal((BigNumber)9, Player.diamond);
	}

	[Fact]
	public void TimeMachineButtonTurnsOffWhenDiamondsDropBelowItsCost()
	{
		AtDay12(10);
		Steps("frames:31");
		UIButton button = UnityEngine.Object.FindObjectOfType<TimeTravel>().component_button;
		Assert.True(button.enabled);
		// Shop_Gold1 costs 10 diamonds and leaves 0, under the time machine's cost.
		Steps("touch:0,0:Sprite_ShopTab", "release", "frames:30", "touch:0,0:Shop_Gold1", "release", "frames:120");
		Assert.Equal((BigNumber)0, Player.diamond);
		Assert.False(button.enabled);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>A finger drawn across the middle of the named cover.</summary>
	void Scratch(string cover)
	{
		// The touch starts on the named cover; three drags move right and down before the release.
		Steps("touch:360,640:" + cover, "drag:380,640", "drag:400,650", "drag:420,660", "release", "frames:1");
	}

	/// <summary>What the player holds of the reward an icon shows.</summary>
	static BigNumber Held(string icon)
	{
		// Maps a reward icon to the counter it fills. Any other icon is counted as the sum of all
		// gunner DNA.
		switch (icon)
		{
		case "icon_scratchCard2": return Player.normalScratchCard;
		case "mana_potion": return Player.manaPotion;
		case "icon_diamond": return Player.diamond;
		case "icon_sweep": return Player.clearTicket;
		case "icon_zombieWareBox": return Player.zwCount.Values.Sum();
		default: return Player.gunnerDNA.Aggregate((BigNumber)0, (a, b) => a + b);
		}
	}

	/// <summary>Confirms the scratched card and checks that the reward it showed was paid.</summary>
	void ConfirmPays(UISprite icon, UILabel count, string confirm)
	{
		string shown = icon.spriteName;
		// An empty count label means one. Otherwise the label's first character is dropped before
		// parsing.
		BigNumber before = Held(shown), n = count.text == "" ? 1 : int.Parse(count.text.Substring(1));
		Steps(confirm, "frames:60");
		Assert.Equal(before + n, Held(shown));
	}

	[Fact]
	public void ScratchCardsBoughtWithDiamondsAreScratchedByTouchAndPayTheirReward()
	{
		Play(5, s => s.diamond = "200");
		Steps("call:TopUIController.OnClickScratchCard", "frames:2", "call:ScratchControl.OnClickScratchCardBuyButton", "frames:1");
		// 200 went to 185, so the normal card costs 15 diamonds.
		Assert.Equal((BigNumber)185, Player.diamond);
		Assert.Equal((BigNumber)1, Player.normalScratchCard);
		ScratchControl normal = UnityEngine.Object.FindObjectOfType<ScratchControl>();
		// Unity's == on a destroyed object reports null, which the later check relies on.
		Texture scratched = normal.currentRender.material.GetTexture(0);
		Scratch("NormalScratchCard/ScratchImage");
		Assert.Equal((BigNumber)0, Player.normalScratchCard);
		// Scratching spent the card and counted one use.
		Assert.Equal((BigNumber)1, Player.normalScratchCardUseCount);
		Assert.True(normal.confirmButton.activeSelf);
		ConfirmPays(normal.sprite_icon, normal.item_count, "call:ScratchControl.OnClickConfirmButton");
		// The next cover replaced the scratched copy, which went with it.
		Assert.True(scratched == null);

		Steps("call:ScratchCardDialog.OnClickPremiumButton", "frames:1");
		BigNumber diamonds = Player.diamond;
		Steps("call:PremiumScratchCardControl.OnClickScratchCardBuyButton", "frames:1");
		// The premium card costs 100 diamonds.
		Assert.Equal(diamonds - 100, Player.diamond);
		PremiumScratchCardControl premium = UnityEngine.Object.FindObjectOfType<PremiumScratchCardControl>();
		Scratch("PremiumScratchCard/ScratchImage");
		Assert.Equal((BigNumber)0, Player.premiumScratchCard);
		ConfirmPays(premium.sprite_icon, premium.item_count, "call:PremiumScratchCardControl.OnClickConfirmButton");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AHeldFingerIsCountedAtTheCardsRefreshRate()
	{
		Play(5, s => s.diamond = "200");
		Steps("call:TopUIController.OnClickScratchCard", "frames:2", "call:ScratchControl.OnClickScratchCardBuyButton", "frames:1");
		ScratchControl normal = UnityEngine.Object.FindObjectOfType<ScratchControl>();
		// Forced to 20 a second, so the test does not rest on the default rate.
		normal.refreshRate = ScratchControl.RefreshRate._20_FPS;
		Steps("touch:360,640:NormalScratchCard/ScratchImage");
		float cleared = normal.ScratchCompleted;
		// 1/30 s after the last count: too soon at 20 a second; the next frame is counted.
		Steps("drag:420,640");
		Assert.Equal(cleared, normal.ScratchCompleted);
		Steps("frames:1");
		Assert.True(normal.ScratchCompleted > cleared);
	}

	[Fact]
	public void AGoldZombieKilledInPlayAddsAPieceThatItsDialogCounts()
	{
		Play(0);
		// Polls up to 100 times at 200 frames each, until any piece is held.
		for (int i = 0; i < 100 && Player.goldZombieCollection == en_goldZombie.None; i++)
			Steps("frames:200");
		// Counts the single-piece flags set in the bitmask, leaving out None and All.
		int held = Enum.GetValues(typeof(en_goldZombie)).Cast<en_goldZombie>().Count(p => p != en_goldZombie.None && p != en_goldZombie.All && (Player.goldZombieCollection & p) == p);
		Assert.True(held >= 1);
		Steps("frames:150");
		Assert.True(Singleton<TopUIController>.GetInstance.newGoldZombie.activeSelf);
		Steps("call:TopUIController.OnClickGoldZombie", "frames:1");
		GoldZombieCollection c = UnityEngine.Object.FindObjectOfType<GoldZombieCollection>();
		// The label colors the held count between the markup tags.
		Assert.Equal("goldenZombieCollectedPieces [ff0000]" + held + "[-] / 6", c.GoldenZombieButtonText.text);
		Assert.Equal(held, c.pieceList.Count(p => p.activeSelf));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GoldZombieDifficultyCountsTheHitsAtTheSlashLevel()
	{
		// Day 12's gold zombie holds 20.2 damage: a bit over 2 hits at slash level 20 (9.37 a hit).
		AtDay12(0, 20);
		Steps("call:TopUIController.OnClickGoldZombie", "frames:1");
		GoldZombieCollection c = UnityEngine.Object.FindObjectOfType<GoldZombieCollection>();
		Assert.Equal(new[] { false, true, false, false, false }, c.difficultyArray.Select(d => d.activeSelf));
		Assert.Empty(Engine.Errors);
	}
}
