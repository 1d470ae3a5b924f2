/*
 * Each test drives the game through GameRun's Start and Steps with scripted step strings: frame
 * counts, direct calls to named handlers, touches, drags and releases. It then checks the game's
 * static and singleton state (Player, Stage, Time and the managers reached through Singleton).
 * FirstDay scripts a new player's opening. SaveAt builds a returning player's save: it starts
 * once, quits, edits the AllData that ReadSave gives, writes it back and starts again. Many tests
 * end by asserting that Engine.Errors is empty, so anything recorded there during the run fails
 * them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, the save and the battle loop (JOBS A1-A8), run from the host as a player.</summary>
public class BattleTests : GameRun
{
	/// <summary>
	/// FirstDay sends Skip seven times, once per prologue skip, and Tip five times for the tutorial
	/// taps.
	/// </summary>
	const string Skip = "call:PrologueController.OnClickSkipButton", Tip = "call:TutoController.OnClickBG";

	/// <summary>A new game as the README's Start shows: prologue skipped, notice confirmed, tutorial passed.</summary>
	void FirstDay(params string[] more)
	{
		// The order is skips, the notice confirm, a back-and-forth drag around screen point
		// 360,512, opening the character tab, one gunner upgrade call with argument 1, closing the
		// tab and the tutorial taps, with frame steps between the inputs.
		Start("frames:100", Skip, Skip, Skip, Skip, Skip, Skip, Skip, "frames:300", "call:NoticeManager.OnClickConfrim",
			"frames:300", "touch:360,512", "drag:380,512", "frames:7", "drag:360,512", "frames:7", "drag:380,512", "release", "frames:30",
			"touch:360,100:Sprite_CharacterTab", "release", "frames:60", "call:GunnerUpgrade.OnClickButtonEvent:1", "frames:10",
			"touch:360,100:Sprite_close", "release", "frames:100", Tip, Tip, Tip, Tip, Tip);
		// Extra steps run after the tutorial, so a caller can let the battle go on, as
		// FirstDay("frames:1500") does.
		Steps(more);
	}


	[Fact]
	public void FirstLaunchPlaysPrologueLaterRunsGoStraightOnWithMuteRead()
	{
		Start("frames:100");
		Assert.True(GameObject.Find("Button_skip") != null);
		Steps(Skip, Skip, Skip, Skip, Skip, Skip, Skip, "frames:40");
		Assert.Equal("Battle_GAME", Application.loadedLevelName);

		// Stored before the second Start, so that run must read sound as off; lastOneShot staying
		// null at 858 shows no effect was played.
		PlayerPrefs.SetString("sfxOnOff", "Off");
		PlayerPrefs.Save();
		// The prologue was already seen, so this run must reach Battle_GAME without any skip.
		Start("frames:120");
		Assert.Equal("Battle_GAME", Application.loadedLevelName);
		Assert.Null(Singleton<SoundManager>.GetInstance.sfxSource.lastOneShot);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TutorialThenGunnersKillZombiesForGold()
	{
		// After 1500 frames of battle, the tutorial's single upgrade call must have left the first
		// gunner at level 1, and kills must have lifted gold above 50.
		FirstDay("frames:1500");
		Assert.Equal(1, Player.listGunner[0].level);
		Assert.True(Stage.killZombieCount > 0);
		Assert.True(Player.gold > 50L);
		// The label follows the wallet after the coin effect's delay.
		Assert.True(int.Parse(Singleton<TopUIController>.GetInstance.label_Gold.text) > 50);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BensShotPutsItsFogAtTheLauncher()
	{
		SaveAt(2, 1, 1);
		Ben ben = (Ben)Player.listGunner[4];
		// Runs at most 200 rounds of 3 frames, 600 frames in all, stopping as soon as Ben's ammo
		// drops below its maximum, which means he has fired.
		for (int i = 0; i < 200 && ben.current_ammo == ben.maxAmmo; i++)
			Steps("frames:3");
		Assert.True(ben.current_ammo < ben.maxAmmo);
		// The missile starts at the model (its local zero in the host's prefab), away from the world origin.
		Assert.True(Vector3.Distance(ben.gunnerTransform.position, ben.fogEffect.transform.position) < 0.01f);
	}

	[Fact]
	public void SaveLoadsBackToSameWalletDayWaveLevelsAndZombies()
	{
		// SaveCurrentData writes the save that ReadSave reads back; the next Start must restore
		// each compared field and the same number of stage zombies.
		FirstDay("frames:600");
		Singleton<GameManager>.GetInstance.SaveCurrentData();
		AllData saved = ReadSave();
		Assert.NotEmpty(saved.stageData.listStageZombie);

		Start("frames:300");
		// The save keeps gold as a string, so the wallet is compared through ToIntString.
		Assert.Equal(saved.stageData.gold, Player.gold.ToIntString());
		Assert.Equal(saved.stageData.day, Stage.currentDay);
		Assert.Equal(saved.stageData.currentWave, Stage.currentWave);
		Assert.Equal(1, Player.listGunner[0].level);
		Assert.Equal(saved.stageData.listStageZombie.Count, Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.Count);
		// The restored zombies fight on: the day goes on after the notice.
		int kills = Stage.killZombieCount;
		Steps("call:NoticeManager.OnClickConfrim", "frames:900");
		Assert.True(Stage.killZombieCount > kills);
	}

	[Fact]
	public void ADamagedGunnerKeepsItsHpOverALoadAndAStatsUpgrade()
	{
		// The first gunner's stored health is set to "5", below its maximum; the edit runs through
		// SaveAt's last hook, after all other fields are set.
		SaveAt(2, 1, 1, d => { d.gunnerData.gunnerSaveArr[0].currentHealthPoint = "5"; d.stageData.zombieBrain = "1000"; });
		Gunner dan = Player.listGunner[0];
		Assert.True(dan.currentHealthPoint < dan.maxHealthPoint);
		Steps("call:TopUIController.OnClickMyInfo", "frames:2", "touch:0,0:StatsUpTabButton", "release", "frames:2", "touch:0,0:Stats_AllUpgrade", "release");
		// The stats upgrade must raise level_Stats to 1 without refilling health, so the gunner is
		// still below maximum after both the load and the upgrade.
		Assert.Equal(1, dan.level_Stats);
		Assert.True(dan.currentHealthPoint < dan.maxHealthPoint);
	}

	[Fact]
	public void JeansCutZombieHealthOnceAlsoOverASaveAndLoad()
	{
		ToBattle(true);
		// Added before Engine.Quit so that it goes into the save the next Start loads.
		Player.AddZombieware(new ZombieWareInfo("Jeans", en_zombieWareType.CLOTHS));
		Engine.Quit();
		Start("frames:300", "call:NoticeManager.OnClickConfrim", "frames:300");
		var zombies = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo;
		Assert.NotEmpty(zombies);
		// With Jeans worn, no zombie may hold more current health than its health point value.
		Assert.DoesNotContain(zombies, z => z.currentHealthPoint > z.healthPoint);
		string[] hp = zombies.Select(z => z.healthPoint.ToString()).ToArray();

		Singleton<GameManager>.GetInstance.SaveCurrentData();
		Start("frames:300");
		// The health values are recorded as strings and must come back unchanged after another
		// save and start, so loading does not cut them a second time.
		Assert.Equal(hp, Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.Select(z => z.healthPoint.ToString()));
	}

	[Fact]
	public void OfflineGoldAtTheCapDoubledByAd()
	{
		FirstDay();
		Engine.Quit();
		AllData d = ReadSave();
		// Exit time 20000 s in the past, beyond the 10800 s cap named below, so the offline reward
		// must be the capped amount.
		d.stageData.gameExitTime = DateTime.Now.AddSeconds(-20000).Ticks;
		WriteSave(d);

		Start("frames:300", "call:NoticeManager.OnClickConfrim", "frames:2");
		DialogManager dm = Singleton<DialogManager>.GetInstance;
		Assert.True(dm.dialog_bonusGold.activeSelf);
		BigNumbers.BigNumber before = Player.gold, reward = Player.rewardCompo.rewardGold;
		// 10800 s (the cap) x 5 x 100 / 3600.
		Assert.Equal("1500", reward.ToIntString());
		// 1500 is shown as 1.50K inside the label's colour tags.
		Assert.Equal("[ffff00]1.50K[-]", dm.label_bonusGold.text);
		Steps("call:DialogManager.ProcDoubleBonusGold");
		// The double button pays twice the reward on top of the gold held before, 3000 here, and
		// closes the dialog.
		Assert.Equal((before + reward * 2).ToIntString(), Player.gold.ToIntString());
		Assert.False(dm.dialog_bonusGold.activeSelf);
	}

	[Fact]
	public void FingerSlashDamagesAZombie()
	{
		FirstDay("frames:200");
		Zombie z = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.First(x => !x.isImmortal);
		BigNumbers.BigNumber hp = z.currentHealthPoint;
		// The zombie's hit point is projected to the screen, and a 5-pixel drag from there is the
		// slash; the assert also accepts a zombie that has already died.
		Vector3 p = Camera.main.WorldToScreenPoint(z.hitPoint.position);
		string at = (int)p.x + "," + (int)p.y;
		Steps("touch:" + at, "drag:" + ((int)p.x + 5) + "," + (int)p.y, "release");
		Assert.True(z.currentHealthPoint < hp || z.zombieState == en_zombieAnimation.die);
	}

	[Fact]
	public void AZombieKilledMidSwingDoesNotHitTheGunner()
	{
		SaveAt(10, 1, 1);
		Steps("frames:150");
		Zombie z = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.First(x => !x.isImmortal);
		// The target is an active gunner that is not groggy.
		Gunner g = Player.listGunner.First(x => x.gameObject.activeInHierarchy && x.status != en_gunnerStatus.groggy);
		BigNumbers.BigNumber hp = g.currentHealthPoint;
		// At the line it swings at its gunner, and dies before the swing lands.
		z.targetGunner = g;
		z.StartAttack();
		// The blow takes all of the zombie's current health, so it dies after StartAttack began
		// the swing; 90 frames later the gunner's health must be unchanged.
		z.UnderAttackZombie(null, z.currentHealthPoint, en_shotType.nomalShot, true);
		Steps("frames:90");
		Assert.Equal(hp, g.currentHealthPoint);
	}

	[Fact]
	public void SpeedButtonCyclesX1X2X4()
	{
		FirstDay();
		// Each tap steps the speed from 1 to 2 to 4 and back to 1; at 4 the spawn factor must be
		// 0.25.
		Steps("touch:0,0:QuickZombie", "release");
		Assert.Equal(2f, QuickZombieButton.advenceSpeed);
		Steps("touch:0,0:QuickZombie", "release");
		Assert.Equal(4f, QuickZombieButton.advenceSpeed);
		Assert.Equal(0.25f, QuickZombieButton.advenceSpawnSpeed);
		Steps("touch:0,0:QuickZombie", "release");
		Assert.Equal(1f, QuickZombieButton.advenceSpeed);
	}

	[Fact]
	public void StatusTabButtonClosesTheOpenTabAndRestoresNormalSpeed()
	{
		ToBattle(true);
		// Opening the character tab sets timeScale to gameSpeed_slow; the status button must then
		// make status_tab current and bring timeScale back to gameSpeed_normal.
		Steps("touch:0,0:Sprite_CharacterTab", "release", "frames:60");
		Assert.Equal(ConfigGame.gameSpeed_slow, Time.timeScale);
		Steps("touch:0,0:StatusButton", "release", "frames:60");
		BottomUIController bottom = Singleton<BottomUIController>.GetInstance;
		Assert.Same(bottom.status_tab, bottom.currentTab);
		Assert.Equal(ConfigGame.gameSpeed_normal, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>A returning player's save moved to a day's wave (the day's list from StageInfo), gunners at a level.</summary>
	void SaveAt(int day, int wave, int level, Action<AllData> more = null)
	{
		// ToBattle followed by Quit leaves a save file on disk to edit.
		ToBattle();
		Engine.Quit();
		AllData d = ReadSave();
		d.stageData.day = d.stageData.highestDay = day;
		d.stageData.currentWave = wave;
		// 30 per finished wave, so wave 3 gives 60 spawned and 60 killed, and wave 1 gives 0.
		d.stageData.zombieSpawnCount = d.stageData.killZombieCount = (wave - 1) * 30;
		// The spawn order is the one StageInfo lists for that day, and the saved stage zombies are
		// cleared.
		d.stageData.listSpawnSeq = Stage._stageInfo.GetZombieList(day);
		d.stageData.listStageZombie.Clear();
		// All five gunners, indices 0 to 4, get the same level.
		for (int i = 0; i < 5; i++)
			d.gunnerData.gunnerSaveArr[i].level = level;
		// Runs after every field above, so it can override any of them.
		more?.Invoke(d);
		WriteSave(d);
		Start("frames:300", "call:NoticeManager.OnClickConfrim");
	}

	[Fact]
	public void WavesAndDayAdvanceBossDayRewardsBossKillDialogAndCutScene()
	{
		// Day 15 from wave 2 with level-50 gunners; the two QuickZombie taps set x4, then the loop
		// runs 30 frames at a time, up to 6000 frames, until the boss is dead.
		SaveAt(15, 2, 50);
		DialogManager dm = Singleton<DialogManager>.GetInstance;
		Steps("touch:0,0:QuickZombie", "release", "touch:0,0:QuickZombie", "release");
		for (int i = 0; i < 200 && !Stage.isBossDead; i++)
			Steps("frames:30");
		// The boss came first in wave 3; its death clip's end event put it back in the pool.
		Assert.Equal(3, Stage.currentWave);
		Zombie boss = Singleton<ZombiePool>.GetInstance.ListPoolZombieCompo.Single(z => z.isBoss);
		Steps("frames:400");
		Assert.False(boss.gameObject.activeSelf);
		// Day 15's clear reward was paid, then the day waits on the boss-kill dialog.
		Assert.Equal(15, Player.lastGetCompensationDay);
		Assert.True(dm.dialog_bossKill.activeSelf);
		// Taken before the NO button, which must pay GetCompensationBossGold exactly once.
		BigNumbers.BigNumber expected = Player.gold + Player.GetCompensationBossGold();
		Steps("call:DialogManager.BossKillDialog_Button_NO", "frames:60");
		Assert.Equal(expected.ToIntString(), Player.gold.ToIntString());
		// After a boss day the cut-scene types the new day, then day 16 starts.
		Assert.Equal("DAY-16", dm.cutSceneCtrl.label_day.text);
		Steps("call:CutSceneController.OnClickDisplay", "frames:300");
		Assert.Equal(16, Stage.currentDay);
		Assert.Equal(1, Stage.currentWave);
		Assert.NotEmpty(Singleton<ZombieController>.GetInstance.ListStageZombiesCompo);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Day365BossKillPlaysTheEndingSkippedToTheFinalDayAgain()
	{
		// Day 365 at wave 3 with gunners at level 2000, compensation last paid on day 360; the
		// skip button must appear within 40 rounds of 30 frames.
		SaveAt(365, 3, 2000, d => d.stageData.lastGetCompensationDay = 360);
		EndingController ending = Singleton<EndingController>.GetInstance;
		for (int i = 0; i < 40 && !ending.skipButton.activeSelf; i++)
			Steps("frames:30");
		Assert.True(ending.skipButton.activeSelf);
		Assert.True(ending.endingUICompo.spriteEnding0.gameObject.activeSelf);
		// Six skip taps must hide the skip button; the game then stays at day 365 and starts again
		// at wave 1.
		for (int i = 0; i < 6; i++)
			Steps("touch:0,0:Button_skipEnding", "release");
		Assert.False(ending.skipButton.activeSelf);
		Steps("frames:400");
		Assert.Equal(365, Stage.currentDay);
		Assert.Equal(1, Stage.currentWave);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AllGunnersDownTrainingModeKeptOverARestartExitRestartsTheWave()
	{
		// Day 60 with level-1 gunners: within 1200 frames every gunner must be down and the mode
		// switched to training, with a die_tip hint, TargetZombie objects and no gunner left
		// groggy.
		SaveAt(60, 1, 1);
		Steps("frames:1200");
		Assert.Equal(en_mode.TraningMode, Stage.gameMode);
		Assert.StartsWith("die_tip", Singleton<StageResetUI>.GetInstance.resetTIP_label.text);
		Steps("frames:300");
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(TargetZombie)));
		Assert.All(Player.listGunner, g => Assert.NotEqual(en_gunnerStatus.groggy, g.status));

		// Saved in training mode, the game goes back to it.
		Engine.Quit();
		Start("frames:300", "call:NoticeManager.OnClickConfrim", "frames:150");
		Assert.Equal(en_mode.TraningMode, Stage.gameMode);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(TargetZombie)));
		// ExitButton leaves training: back to normal mode at wave 1, no target zombies, and stage
		// zombies spawned again.
		Steps("touch:0,0:ExitButton", "release", "frames:150");
		Assert.Equal(en_mode.NormalMode, Stage.gameMode);
		Assert.Equal(1, Stage.currentWave);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(TargetZombie)));
		Assert.NotEmpty(Singleton<ZombieController>.GetInstance.ListStageZombiesCompo);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RescuedCitizenGivesAGiftSlashedOneDies()
	{
		SaveAt(2, 1, 1);
		Citizen girl = Singleton<CitizenManager>.GetInstance.citizenPool.citizenArr[(int)en_citizen.girl];
		// Joins the currencies and the zombieware total into one string, so a change in any of
		// them shows; gold is not part of it, which is why a coin gift is accepted on its own.
		Func<string> wallet = () => string.Join(",", Player.zombieBrain.ToIntString(), Player.gunnerDNA[0].ToIntString(), Player.normalScratchCard.ToIntString(),
			Player.diamond.ToIntString(), Player.zwCount.Values.Sum());
		string before = wallet();
		Steps("call:CitizenManager.SpwanCitizen:girl", "frames:400");
		string gift = girl.giftObject.GetComponent<UISprite>().spriteName;
		Assert.True(gift == "icon_coin" || wallet() != before, gift);

		Citizen other = Singleton<CitizenManager>.GetInstance.citizenPool.citizenArr[(int)en_citizen.oldMan];
		Steps("call:CitizenManager.SpwanCitizen:oldMan", "frames:100");
		// Above the zombies' colliders, within the citizen's.
		Vector3 p = Camera.main.WorldToScreenPoint(other.transform.position + Vector3.up * 0.4f);
		// A 3-pixel drag over the old man; a slashed citizen must die and leave its gift sprite
		// empty.
		Steps("touch:" + (int)p.x + "," + (int)p.y, "drag:" + ((int)p.x + 3) + "," + (int)p.y, "release", "frames:60");
		Assert.Equal(en_citizenState.die, other.citizemState);
		Assert.True(string.IsNullOrEmpty(other.giftObject.GetComponent<UISprite>().spriteName));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TappingSceneryPlaysItsEffect()
	{
		ToBattle();
		GameObject prison = GameObject.Find("prison01");
		Vector3 p = Camera.main.WorldToScreenPoint(prison.transform.position);
		// A tap on prison01's screen point must start its clip "02" and turn on the first effect
		// of the BackGround on its parent.
		Steps("touch:" + (int)p.x + "," + (int)p.y, "release");
		Assert.True(prison.GetComponent<Animation>().IsPlaying("02"));
		Assert.True(prison.transform.parent.GetComponent<BackGround>().GetEffectList()[0].activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
