using System.Linq;
using BigNumbers;
using UnityEngine;
using Xunit;

/// <summary>JOBS E26-E27: the two bonus stages, entered from the battle and back with the rewards.</summary>
public class BonusTests : GameRun
{
	/// <summary>Taps the tutorial button when it shows, and each lane's button as its zombie reaches the line.</summary>
	void PlayOnBeat()
	{
		GoldZombieListManager lanes = Object.FindObjectOfType<GoldZombieListManager>();
		for (int f = 0; f < 3000 && GameObject.Find("ResultBoard") == null; f++)
		{
			if (GameObject.Find("Button_tuto") != null)
				Steps("touch:0,0:Button_tuto", "release");
			BonusGoldZombie z = lanes.stageZombieList.FirstOrDefault(x => x.zombieState == StaticSet.en_zombieStatus.walk && x.zombieTrans.localPosition.z <= -12.4f);
			Steps(z != null ? new[] { "touch:0,0:Button_" + z.keyType, "release" } : new[] { "frames:1" });
		}
	}

	[Fact]
	public void RhythmStageFromFullCollectionPaysBackIntoTheWallet()
	{
		Player player = ToBattle();
		for (int i = 1; i <= 6; i++)
			player.AddGoldZombiePiece((BigNumber)i);
		player.AddDiamond(1);
		Steps("call:TopUIController.OnClickGoldZombie", "touch:0,0:Button_enter", "release", "frames:2");
		Assert.Equal("BonusStage2", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);

		PlayOnBeat();
		Steps("frames:200");
		ResultBoard board = Object.FindObjectOfType<ResultBoard>();
		Assert.Equal("icon_Grade_S", board.spriteRank.spriteName);
		Assert.Equal("51", board.gradeNum[0].text);
		Assert.Equal("0", board.gradeNum[4].text);
		string gold = board.goldNum.text;
		int cards = Object.FindObjectOfType<BonusPlayer>().GetScratchCardNum();
		// One more item for the 1 diamond held; the next costs 2, so the shop asks, and "no" starts the countdown.
		Steps("call:ResultBoard.OnClickBonus_One", "frames:90", "call:ResultBoard.OnClickBonus_One", "frames:2");
		Assert.True(board.dialogCashShop.gameObject.activeSelf);
		Steps("call:CashShop.OnClickAskWindow_NO", "frames:400");

		Assert.Equal("Battle_GAME", Application.loadedLevelName);
		player = Object.FindObjectOfType<Player>();
		Assert.Equal(gold, Object.FindObjectOfType<GameUtil>().GetNumberFormat(player.gold));
		Assert.Equal((BigNumber)cards, player.normalScratchCard);
		Assert.Equal((BigNumber)0, player.diamond);
		Assert.True(player.gunnerDNA.Aggregate((BigNumber)0, (a, b) => a + b) >= 10);
		Assert.Equal(en_goldZombie.None, player.goldZombieCollection);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnteringWithoutAllPiecesStaysInBattle()
	{
		Player player = ToBattle();
		player.AddGoldZombiePiece((BigNumber)1);
		Steps("call:TopUIController.OnClickGoldZombie", "touch:0,0:Button_enter", "release", "frames:2");
		Assert.Equal("Battle_GAME", Application.loadedLevelName);
		Assert.Equal(en_goldZombie.Stand, player.goldZombieCollection);
	}

	/// <summary>Nothing in the code loads the slash stage: the host's scene step loads it, on the battle's save.</summary>
	[Fact]
	public void SlashStagePaysThePotIntoTheWallet()
	{
		ToBattle();
		// The day's first tips pause the game; the player closes them first.
		Steps(Enumerable.Repeat("call:TutoController.OnClickBG", 5).ToArray());
		Assert.Equal(1f, Time.timeScale);
		Steps("scene:BonusStage", "frames:240", "touch:168,640");
		for (int i = 0; i < 900; i++)
			Steps("drag:" + (168 + 24 * (i % 16 < 8 ? i % 8 : 8 - i % 8)) + ",640");
		Steps("release", "frames:300");
		BigNumber pot = Object.FindObjectOfType<BonusStagePlayer>().GetGold();
		Assert.True(pot > 0);
		Assert.Equal("0", Object.FindObjectOfType<BonusStageUI>().timeUI.text);
		Steps("touch:0,0:Button_OK", "release", "frames:90");

		Assert.Equal("Battle_GAME", Application.loadedLevelName);
		Player player = Object.FindObjectOfType<Player>();
		Assert.Equal((BigNumber)pot.ToIntString(), player.gold);
		Assert.Equal((BigNumber)3, player.normalScratchCard);
		Assert.Empty(Engine.Errors);
	}
}
