using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, the save and the battle loop (JOBS A1-A8), run from the host as a player.</summary>
public class BattleTests : GameRun
{
	const string Skip = "call:PrologueController.OnClickSkipButton", Tip = "call:TutoController.OnClickBG";

	/// <summary>A new game as the README's Start shows: prologue skipped, notice confirmed, tutorial passed.</summary>
	void FirstDay(params string[] more)
	{
		Start("frames:100", Skip, Skip, Skip, Skip, Skip, Skip, Skip, "frames:300", "call:NoticeManager.OnClickConfrim",
			"frames:300", "touch:360,512", "drag:380,512", "frames:7", "drag:360,512", "frames:7", "drag:380,512", "release", "frames:30",
			"touch:360,100:Sprite_CharacterTab", "release", "frames:60", "call:GunnerUpgrade.OnClickButtonEvent:1", "frames:10",
			"touch:360,100:Sprite_close", "release", "frames:100", Tip, Tip, Tip, Tip, Tip);
		Steps(more);
	}

	static AllData ReadSave() { return GameDataManager.Deserialize<AllData>(PlayerPrefs.GetString("gamedatas")); }

	static void WriteSave(AllData d)
	{
		PlayerPrefs.SetString("gamedatas", GameDataManager.Serialize(d));
		PlayerPrefs.Save();
	}

	static Player Player => Singleton<Player>.GetInstance;
	static StageController Stage => Singleton<StageController>.GetInstance;

	[Fact]
	public void FirstLaunchPlaysPrologueLaterRunsGoStraightOnWithMuteRead()
	{
		Start("frames:100");
		Assert.True(GameObject.Find("Button_skip") != null);
		Steps(Skip, Skip, Skip, Skip, Skip, Skip, Skip, "frames:40");
		Assert.Equal("Battle_GAME", Application.loadedLevelName);

		PlayerPrefs.SetString("sfxOnOff", "Off");
		PlayerPrefs.Save();
		Start("frames:120");
		Assert.Equal("Battle_GAME", Application.loadedLevelName);
		Assert.Null(Singleton<SoundManager>.GetInstance.sfxSource.lastOneShot);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TutorialThenGunnersKillZombiesForGold()
	{
		FirstDay("frames:1500");
		Assert.Equal(1, Player.listGunner[0].level);
		Assert.True(Stage.killZombieCount > 0);
		Assert.True(Player.gold > 50L);
		// The label follows the wallet after the coin effect's delay.
		Assert.True(int.Parse(Singleton<TopUIController>.GetInstance.label_Gold.text) > 50);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SaveLoadsBackToSameWalletDayWaveLevelsAndZombies()
	{
		FirstDay("frames:600");
		Singleton<GameManager>.GetInstance.SaveCurrentData();
		AllData saved = ReadSave();
		Assert.NotEmpty(saved.stageData.listStageZombie);

		Start("frames:300");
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
	public void OfflineGoldAfterAnHourDoubledByAd()
	{
		FirstDay();
		Engine.Quit();
		AllData d = ReadSave();
		d.stageData.gameExitTime = DateTime.Now.AddHours(-1).Ticks;
		WriteSave(d);

		Start("frames:300", "call:NoticeManager.OnClickConfrim", "frames:2");
		DialogManager dm = Singleton<DialogManager>.GetInstance;
		Assert.True(dm.dialog_bonusGold.activeSelf);
		BigNumbers.BigNumber before = Player.gold, reward = Player.rewardCompo.rewardGold;
		Assert.True(reward > 0L);
		Steps("call:DialogManager.ProcDoubleBonusGold");
		Assert.Equal((before + reward * 2).ToIntString(), Player.gold.ToIntString());
		Assert.False(dm.dialog_bonusGold.activeSelf);
	}

	[Fact]
	public void FingerSlashDamagesAZombie()
	{
		FirstDay("frames:200");
		Zombie z = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.First(x => !x.isImmortal);
		BigNumbers.BigNumber hp = z.currentHealthPoint;
		Vector3 p = Camera.main.WorldToScreenPoint(z.hitPoint.position);
		string at = (int)p.x + "," + (int)p.y;
		Steps("touch:" + at, "drag:" + ((int)p.x + 5) + "," + (int)p.y, "release");
		Assert.True(z.currentHealthPoint < hp || z.zombieState == en_zombieAnimation.die);
	}

	[Fact]
	public void SpeedButtonCyclesX1X2X4()
	{
		FirstDay();
		Steps("touch:0,0:QuickZombie", "release");
		Assert.Equal(2f, QuickZombieButton.advenceSpeed);
		Steps("touch:0,0:QuickZombie", "release");
		Assert.Equal(4f, QuickZombieButton.advenceSpeed);
		Assert.Equal(0.25f, QuickZombieButton.advenceSpawnSpeed);
		Steps("touch:0,0:QuickZombie", "release");
		Assert.Equal(1f, QuickZombieButton.advenceSpeed);
	}
}
