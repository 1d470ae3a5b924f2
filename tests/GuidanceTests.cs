/*
 * Drives the first-battle tutorial, the tip-box chain and the dialog stack through the GameRun
 * host. Each test launches the game, feeds touch, drag, key and call steps, then checks tutorial
 * phases, Time.timeScale, PlayerPrefs flags and dialog state. Tests that call Start a second time
 * reuse the same prefs folder, so the flags written by the first run (battleTutoSkip, the TUTO_
 * keys) decide what the second run shows. Each test ends by requiring Engine.Errors to be empty.
 */
using System;
using BigNumbers;
using UnityEngine;
using Xunit;

/// <summary>JOBS G35-G36: the first-battle tutorial, the tip boxes and the dialog stack, run from the host.</summary>
public class GuidanceTests : GameRun
{
	/// <summary>
	/// Each use presses the prologue's skip button once; the first test sends seven in a row to get
	/// a fresh player through the prologue.
	/// </summary>
	const string Skip = "call:PrologueController.OnClickSkipButton";


	[Fact]
	public void FirstBattleTutorialPaysGoldStartsTheBattleAndIsSkippedLater()
	{
		// No prologueSkip or battleTutoSkip flag is set, so this is a first launch: the prologue
		// is skipped through, the notice confirmed, and the tutorial must then wait at the
		// finger-slice phase.
		Start("frames:100", Skip, Skip, Skip, Skip, Skip, Skip, Skip, "frames:300", "call:NoticeManager.OnClickConfrim", "frames:300");
		TutorialManager tm = Singleton<TutorialManager>.GetInstance;
		ZombieController zc = Singleton<ZombieController>.GetInstance;
		Assert.Equal(TutorialManager.en_tutoPhase.fingerSlice, tm.tutPhase);
		Assert.True(tm.tutorialZombie.activeSelf);
		// Gold is read before the slice so the tutorial zombie's reward can be checked as a
		// difference: a start of G must end at exactly G + 50.
		BigNumber gold = Player.gold;

		// A touch, then drags 20 pixels back and forth with frames between, makes a slice gesture
		// across the tutorial zombie; the release ends it.
		Steps("touch:360,512", "drag:380,512", "frames:7", "drag:360,512", "frames:7", "drag:380,512", "release", "frames:30");
		Assert.True(tm.isDeadTutorialZombie);
		Assert.Equal((gold + 50L).ToIntString(), Player.gold.ToIntString());
		Assert.Equal(TutorialManager.en_tutoPhase.clickGunnerTab, tm.tutPhase);

		Steps("touch:360,100:Sprite_CharacterTab", "release", "frames:60");
		Assert.Equal(TutorialManager.en_tutoPhase.clickGunnerUpgrade, tm.tutPhase);
		Steps("call:GunnerUpgrade.OnClickButtonEvent:1", "frames:10");
		Assert.Equal(TutorialManager.en_tutoPhase.clickClose, tm.tutPhase);
		// While the tutorial runs no stage zombie has spawned; only closing the upgrade panel lets
		// the day begin.
		Assert.Empty(zc.ListStageZombiesCompo);

		Steps("touch:360,100:Sprite_close", "release", "frames:200");
		Assert.False(tm.isTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("battleTutoSkip"));
		Assert.NotEmpty(zc.ListStageZombiesCompo);

		// A later run goes straight to the battle: no tutorial zombie, the day spawns by itself,
		// and the gunner tab's clicks no longer drive the tutorial.
		Start("frames:300", "call:NoticeManager.OnClickConfrim", "frames:200");
		// Fetched again so the checks look at the run that the second Start just launched.
		tm = Singleton<TutorialManager>.GetInstance;
		Assert.False(tm.tutorialZombie.activeSelf);
		Assert.False(tm.isTutorial);
		Assert.NotEmpty(Singleton<ZombieController>.GetInstance.ListStageZombiesCompo);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TipBoxChainPausesTimeUntilItsLastBoxAndShowsOnce()
	{
		// Without tipsSeen every TUTO_ flag is unset, so 100 frames in, the first tip box (radio)
		// is up and time is stopped.
		ToBattle();
		Steps("frames:100");
		TutoController tc = Singleton<TutoController>.GetInstance;
		Assert.True(tc.tutoArr[(int)en_tutoBoxType.radio].activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Each of these four boxes hands on to the next and time stays at 0; the chain ends only
		// at touchSkillGroup, whose tap restores normal speed, hides the backdrop and records its
		// flag.
		foreach (string box in new[] { "radio", "slashGage", "quickButton", "dragSkillGroup" })
		{
			Steps("touch:0,0:Tuto" + box, "release");
			Assert.Equal(0f, Time.timeScale);
		}
		Assert.True(tc.tutoArr[(int)en_tutoBoxType.touchSkillGroup].activeSelf);
		Steps("touch:0,0:TutotouchSkillGroup", "release");
		Assert.Equal(ConfigGame.gameSpeed_normal, Time.timeScale);
		Assert.False(tc.tutoBgUI.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("TUTO_touchSkillGroup"));

		// The restart keeps the saved TUTO_ flags, so no box shows and time runs at normal speed.
		Start("frames:300", "call:NoticeManager.OnClickConfrim", "frames:200");
		Assert.DoesNotContain(Singleton<TutoController>.GetInstance.tutoArr, b => b.activeSelf);
		Assert.Equal(ConfigGame.gameSpeed_normal, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TipBoxWhoseNextStepIsClearedEndsTheChain()
	{
		// Marking slashGage as seen makes the box after radio already cleared, so tapping radio
		// must end the whole chain.
		PlayerPrefs.SetInt("TUTO_slashGage", 1);
		ToBattle();
		Steps("frames:100");
		TutoController tc = Singleton<TutoController>.GetInstance;
		Assert.True(tc.tutoArr[(int)en_tutoBoxType.radio].activeSelf);
		Steps("touch:0,0:Tutoradio", "release");
		Assert.Equal(ConfigGame.gameSpeed_normal, Time.timeScale);
		Assert.False(tc.tutoBgUI.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DialogStackDepthsPauseBackKeyExitDialogAndToast()
	{
		// With every tip box marked seen, any time stop below comes from the dialogs.
		ToBattle(true);
		DialogManager dm = Singleton<DialogManager>.GetInstance;
		Steps("call:TopUIController.OnClickSettings", "call:DialogManager.EnablePause");
		// dialogList keeps the opening order, and the pause dialog on top has depth 1, matching
		// its place in the list.
		Assert.Equal(new[] { dm.dialog_settings, dm.dialog_pauseGame }, dm.dialogList);
		Assert.Equal(1, dm.dialog_pauseGame.GetComponent<UIPanel>().depth);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(dm.GetIsPaused());

		// Closing the lower dialog renumbers the depths; the back key closes the top one.
		Steps("call:DialogManager.DisableSetting");
		Assert.Equal(0, dm.dialog_pauseGame.GetComponent<UIPanel>().depth);
		Steps("key:Escape");
		Assert.False(dm.dialog_pauseGame.activeSelf);
		Assert.Empty(dm.dialogList);
		Assert.Equal(ConfigGame.gameSpeed_normal, Time.timeScale);

		// With none open, the back key asks to exit; the toast fades while time stands still.
		Steps("key:Escape", "call:DialogManager.NotificationMessage:hello", "frames:2");
		Assert.True(dm.dialog_exitGame.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("hello", dm.notiMSG.text);
		Assert.Equal(1f, dm.notiDialog.alpha);
		Steps("frames:70");
		Assert.True(dm.notiDialog.alpha <= 0f);
		Steps("touch:0,0:Button_NO", "release");
		Assert.False(dm.dialog_exitGame.activeSelf);
		Assert.False(dm.GetIsPaused());
		Assert.Equal(ConfigGame.gameSpeed_normal, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PackagePopupOverAnotherDialogKeepsThePause()
	{
		ToBattle(true);
		DialogManager dm = Singleton<DialogManager>.GetInstance;
		// The package popup replaces settings in dialogList, yet the game stays paused.
		Steps("call:TopUIController.OnClickSettings", "call:DialogManager.EnablePackagePopup:package_3");
		Assert.Equal(new[] { dm.dialog_packagePopup }, dm.dialogList);
		Assert.True(dm.GetIsPaused());
		Assert.Equal(0f, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}
}
