/*
 * Keeps the popups on screen and the pause state that goes with them. dialogList stacks the open
 * dialogs in order. ShowDialog appends a dialog and gives its UIPanel a depth equal to its index,
 * or a depth passed in. DisableDialog removes a dialog and renumbers the rest, and BackPressDialog
 * closes the top one. Many Enable/Disable pairs also set isPaused and Time.timeScale to 0 when
 * opening and restore normal speed when closing. Also here: a fading toast, the bonus gold reward
 * with its optional ad, the boss-kill prompt coroutine and the time-travel sequence, which chains
 * stage and cut-scene coroutines.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogManager : Singleton<DialogManager> {

	public delegate void gunnerInfoDialogEvent();

	/// <summary>
	/// Raised by DisableGunnerInfo after the dialog closes. Any exception from a handler is
	/// swallowed there.
	/// </summary>
	public event gunnerInfoDialogEvent gunnerInfoDisable;

	[ReadOnlyAttribute]
	public	List<GameObject>	dialogList;						// On Screen에 보여지는 Dialog 보관

	public GameObject			blackBG;
	public GameObject			topUI;
	
	public GunnerInfo			dialog_gunnerInfo;				// 총 주인 정보
	public GameObject			dialog_gunnerEvolution;			// 현재 총 진화단계
	public GameObject			dialog_gunnerUnlocked;			// 건너 해금

	public GameObject			dialog_settings;				// 설정 화면
	public GameObject			dialog_myInfoAskResetStats;		// 좀비박멸 초기화
	public GameObject			dialog_exitGame;				// 종료
	public GameObject			dialog_bossKill;				// 보스처치 알림
	public GameObject			dialog_bossWarning;				// 보스등장 알림 팝업
	public GameObject			dialog_Timetravel;				// 시간이동
	public GameObject			dialog_zombieLibrary;			// 좀비도감
	public GameObject			dialog_ZombieWare;				// 좀비창고
	public GameObject			dialog_GoldZombie;				// 골드좀비	
	public GameObject			dialog_bonusGold;				// 흡혈
	public GameObject			dialog_achievements;			// 업적
	public GameObject			dialog_ranking;					// 랭킹
	public GameObject			dialog_scratchCard;				// 주화스크래치
	public GameObject			dialog_timeMachine;				// 히어로 소환

	public GameObject			dialog_clearDayItem;

	public GameObject			dialog_Shop;					// 캐쉬 상점

	public GameObject			dialog_calender;				// 달력

	public GameObject			dialog_postPanel;				// 쪽지창

	public GameObject			dialog_Assess;					// 평가

	public GameObject			dialog_coupon;					// 쿠폰
	public GameObject			dialog_packagePopup;			// 패키지창
	public GameObject			dialog_update;					// 업데이트
	public GameObject			dialog_serverCheck;				// 점검
	public GameObject			dialog_Guide;					// 가이드	

	public GameObject 			dialog_notice;					// 공지

	public GameObject			dialog_pauseGame;				// 게임 일시정지

	public UILabel				label_bonusGold;
	public GameObject			effect_bonusGold_1;
	public GameObject			effect_bonusGold_2;

	public GameObject			travelBlackBG;
	public GameObject			travelEffect;
	public UISprite				travelWhite;

	public GameObject			clearTicketEffect;
	public UISprite				clearTicketWhite;

	public CutSceneController 	cutSceneCtrl;

	public GameObject			frenzyPopup_DoctorDan;
	public GameObject			frenzyPopup_LumberjackLarry;
	public GameObject			frenzyPopup_FamerPhil;
	public GameObject			frenzyPopup_CheerleaderChelsey;
	public GameObject			frenzyPopup_BabyBen;

	public UIPanel				notiDialog;
	public UILabel				notiMSG;

	public BoxCollider okButtonCollider;
	public BoxCollider AdButtonCollider;

	/// <summary>
	/// Set alongside Time.timeScale = 0 by the pausing dialogs and read through GetIsPaused.
	/// </summary>
	bool						isPaused = false;

	/// <summary>
	/// Stays NONE while no choice is made. The button handlers set it, and EnabledBossKillDialog
	/// resets it after closing the dialog.
	/// </summary>
	private en_bossKillSelect 	bossKill_UserSelect;

	private enum en_bossKillSelect
	{
		NONE	= 0,
		NO		= 1,
		YES		= 2
	}

	void Awake() {
		dialogList = new List<GameObject>();
	}

	public bool GetIsPaused() {
		return isPaused;
	}

	public void NotificationMessage(string msg) {
		// The toast is started by name so that it can be stopped by name: a new message restarts
		// the display and fade instead of running a second copy.
		StopCoroutine ("NotiToast");
		StartCoroutine ("NotiToast", msg);
	}

	/// <summary>
	/// The waits are computed from Time.realtimeSinceStartup, which timeScale does not affect. The
	/// fade removes 0.05 alpha per step, so it reaches 0 after about 20 steps.
	/// </summary>
	private IEnumerator NotiToast(string msg){
		notiMSG.text = msg;
		// The text is set one frame before the panel becomes visible.
		yield return null;
		notiDialog.alpha = 1;

		yield return base.StartCoroutine (GameUtil.WaitForRealSeconds (Time.realtimeSinceStartup + 1f));
		
		while (true) {
			notiDialog.alpha -= 0.05f;
			yield return base.StartCoroutine (GameUtil.WaitForRealSeconds (Time.realtimeSinceStartup + 0.01f));
			if(notiDialog.alpha <= 0){
				break;
			}
		}		
	}

	public void EnableBlackBG() {
		blackBG.SetActive(true);
	}

	public void DisableBlackBG() {
		blackBG.SetActive(false);
	}

	public void ShowDialog(GameObject dialog, int depth = -1) {
		// Runs even when the dialog is already listed.
		Singleton<BottomUIController>.GetInstance.ResetTab();
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble( false );

		// 일반적으로 dialogList 에 추가할 필요가 없으나
		// marketIcon 처럼 다른 gameobject에서 active를 true로 바꾸는 식으로 쓰는경우
		// 히든레드백 등이 호출될수도있으니 추가해서 쓰도록 만들었음.
		if ( ! dialogList.Contains( dialog ) ) {
            //특별한 depth 일 경우는 뎁스로 처리
            int newDepth = dialogList.Count;
            if (depth != -1)
            {
                newDepth = depth;
            }

			dialogList.Add(dialog);
            dialog.GetComponent<UIPanel>().depth = newDepth;

			dialog.SetActive(true);
		}
	}

	// "Close" 가 뜻하는 탑레벨 팝업을 의도하는 함수.
	// 단순히 active=false 로 안꺼도 되는애들이고
	// 실제로 해당 팝업이 닫히는 동작을 하는경우라면
	// .SetActive(false)를 호출하지 마시고 이 함수를 사용하세요. 
	public void DisableDialog(GameObject dialog){
		// The dialog is deactivated even if it was never listed.
		dialog.SetActive(false);
		if (dialogList.Contains(dialog)) {
			dialogList.Remove(dialog);
		}
		
		// Renumbers the remaining panels 0..n-1. Closing B from [A, B, C] leaves A at 0 and C at
		// 1. Any depth set explicitly, such as 50 or 20 here, is replaced by its index.
		for ( int i = 0; i < dialogList.Count; i++) {
			dialogList[i].GetComponent<UIPanel>().depth = i;
		}

		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble( true );
	}

	/// <summary>
	/// Returns false only when nothing is listed. With the package popup on top it returns true and
	/// closes nothing.
	/// </summary>
	public bool BackPressDialog() {
		if ( dialogList.Count > 0 ) {
			if ( dialogList[dialogList.Count - 1] == dialog_packagePopup) {
				return true;
			} else {
				// Pops the top dialog directly, not through DisableDialog, so the depths are not
				// renumbered and the mana bubble is not shown. It always resumes normal speed,
				// whether or not the closed dialog paused the game.
				dialogList[dialogList.Count - 1].SetActive(false);
				dialogList.RemoveAt(dialogList.Count - 1);
				isPaused = false;
				Time.timeScale = ConfigGame.gameSpeed_normal;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Empties the stack but leaves isPaused and Time.timeScale unchanged.
	/// </summary>
	public void AllDisableDialog() {
		for (int i = 0; i < dialogList.Count; i++) {
			dialogList[i].SetActive(false);
		}
		dialogList.Clear();
	}

	public void EnableTimeMachine() {
		Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.getItem);
		ShowDialog(dialog_timeMachine);
	}

	public void DisableTimeMachine() {
		DisableDialog(dialog_timeMachine);
	}

	public void EnableClearDayItem(ZombieWareInfo zwInfo, int day) {
		dialog_clearDayItem.GetComponent<ClearDayItemController>().SetPurchaseItem(zwInfo, day);
		ShowDialog(dialog_clearDayItem);
	}

	public void EnableClearDayItem(BigNumbers.BigNumber diamond, int day) {
		dialog_clearDayItem.GetComponent<ClearDayItemController>().SetPurchaseItem(diamond, day);
		ShowDialog(dialog_clearDayItem);
	}

	public void DisableClearDayItem() {
		DisableDialog(dialog_clearDayItem);
	}
	
	public void EnableBossWarning() {
		// Shown without going through the list, and hidden by a scheduled call 5 s later.
		dialog_bossWarning.SetActive(true);
		Invoke("DisableBossWarning", 5.0f);
	}

	private void DisableBossWarning() {
		dialog_bossWarning.SetActive(false);
	}

	/// <summary>
	/// A choice made before this coroutine starts skips the loop entirely, so no compensation is
	/// paid and the dialog closes at once.
	/// </summary>
	public IEnumerator EnabledBossKillDialog() {
		if ( !dialog_bossKill.activeInHierarchy ) {
			ShowDialog(dialog_bossKill);
		}

		// 선택할때까지 기다리기
		while ( bossKill_UserSelect == en_bossKillSelect.NONE  ) {
			yield return null;

			// The choice is read after the frame's yield, so a selection is handled once and the
			// loop then ends because the value is no longer NONE.
			switch ( bossKill_UserSelect ) {
				case en_bossKillSelect.NONE:
					break;
				case en_bossKillSelect.NO:	// 일단만 보고 넘어가기
					if ( dialog_bossKill.activeInHierarchy ) {
						// Declining pays compensation, but only while the dialog is still active
						// in the hierarchy.
						Singleton<Player>.GetInstance.BossKillCompensation();
					}
					break;
				case en_bossKillSelect.YES: // 일단만 보고 넘어가기
					if ( dialog_bossKill.activeInHierarchy ) {
					}
					break;
			}
		}

		DisableDialog(dialog_bossKill);
		bossKill_UserSelect = en_bossKillSelect.NONE;
	}

	public void BossKillDialog_Button_NO() {
		bossKill_UserSelect = en_bossKillSelect.NO;
	}

	public void BossKillDialog_Button_YES() {
		bossKill_UserSelect = en_bossKillSelect.YES;
	}

	public void EnableGunnerInfo() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_gunnerInfo.gameObject);
	}

	public void DisableGunnerInfo() {
		DisableDialog(dialog_gunnerInfo.gameObject);
		// Handler exceptions are swallowed so that the resume below still happens.
		try {
			if (gunnerInfoDisable != null) {
				gunnerInfoDisable();
			}
		} catch (Exception) {
		}

		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableGunnerEvolution() {
		ShowDialog(dialog_gunnerEvolution);
	}

	public void DisableGunnerEvolution() {
		DisableDialog(dialog_gunnerEvolution);
	}

	public void EnableAchievements() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_achievements);

		Singleton<AchievementsManager>.GetInstance.ShowAchieveUI();
	}

	public void DisableAchievemens() {
		DisableDialog( dialog_achievements );
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableRanking() {
		isPaused = true;
		Time.timeScale = 0;

		ShowDialog(dialog_ranking);
		// The day-rank tab is selected only after the dialog is shown.
		dialog_ranking.transform.parent.GetComponent<RankingTabButton>().OnClickTabDayRank();
	}

	public void DisableRanking() {
		DisableDialog( dialog_ranking );
		dialog_ranking.transform.parent.GetComponent<RankingTabButton>().HideRanking();
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableBonusGold(string gold) {
		// Cancels a pending effect hide from an earlier reward so that it cannot re-enable the
		// buttons during this one.
		CancelInvoke("DisableBonusGoldEffect");

		okButtonCollider.enabled = true;
		AdButtonCollider.enabled = true;
		
		label_bonusGold.text = "[ffff00]" + gold + "[-]";
		ShowDialog(dialog_bonusGold);
		// Set after ShowDialog, which assigns the list index as the depth. Time stops here, but
		// isPaused is not set.
		dialog_bonusGold.GetComponent<UIPanel>().depth = 50; // 항상 값을 가장 높게 설정해둬서 우선으로 보이게 함.

		effect_bonusGold_1.SetActive(true);
		
		Time.timeScale = 0;
	}

	public void ProcBonusGold() {
		// The buttons stay disabled until DisableBonusGoldEffect runs 3 s later. Normal speed is
		// restored at the end of this method, so that delay elapses.
		okButtonCollider.enabled = false;
		AdButtonCollider.enabled = false;

		DisableBonusGold();
		
		effect_bonusGold_2.SetActive(true);
		effect_bonusGold_1.SetActive(false);
		
		Singleton<Player>.GetInstance.rewardCompo.CompleteReward(false);

		Invoke("DisableBonusGoldEffect", 3f);

		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void ProcDoubleBonusGold() {
		// The buttons stay disabled while the ad runs. BonusGoldAdCallback enables them again on
		// failure.
		okButtonCollider.enabled = false;
		AdButtonCollider.enabled = false;

		Singleton<AdManager>.GetInstance.ShowAd(new AdCallback(BonusGoldAdCallback));
	}

	public void BonusGoldAdCallback(bool isOk) {
		//광고가 정상 수행 되었으면, 팝업 닫고 2배 보상 지급
		if(isOk) {
			// A completed ad closes the dialog and calls CompleteReward(true), the doubled reward
			// path.
			DisableBonusGold();
			effect_bonusGold_2.SetActive(true);
			effect_bonusGold_1.SetActive(false);

			Singleton<Player>.GetInstance.rewardCompo.CompleteReward(true);

			Invoke("DisableBonusGoldEffect", 3f);

			Time.timeScale = ConfigGame.gameSpeed_normal;

			Singleton<DialogManager>.GetInstance.NotificationMessage( Localization.Get("getDoubleReward") );
		}
		//정상수행되지 않았다면 버튼 활성화 해주고 다시 선택하도록
		else {
			// On failure the dialog stays open and both choices become clickable again.
			okButtonCollider.enabled = true;
			AdButtonCollider.enabled = true;
		}
	}

	void DisableBonusGoldEffect() {
		effect_bonusGold_2.SetActive(false);

		okButtonCollider.enabled = true;
		AdButtonCollider.enabled = true;
	}
	
	public void DisableBonusGold() {
		DisableDialog(dialog_bonusGold);
	}

	public void EnableZombieLibrary() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_zombieLibrary);
	}

	public void DisableZombieLibrary() {
		DisableDialog(dialog_zombieLibrary);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableZombieWare() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_ZombieWare);
	}

	public void DisableZombieWare() {
		DisableDialog(dialog_ZombieWare);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnablePackagePopup(en_purchaseItems item) {
		// Closes the current top dialog so the package popup takes its place. BackPressDialog also
		// resets isPaused and timeScale when the stack is not empty, so the pause is set after it.
		BackPressDialog();
		// If the package popup was already on top, BackPressDialog leaves it, and ShowDialog skips
		// it because it is listed. Only the item changes.
		isPaused = true;
		Time.timeScale = 0;
		dialog_packagePopup.GetComponent<PackageItemController>().SetPurchaseItem(item);
		ShowDialog(dialog_packagePopup);
	}

	public void DisablePackagePopup() {
		DisableDialog(dialog_packagePopup);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableGoldZombie() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_GoldZombie);
	}

	public void DisableGoldZombie() {
		DisableDialog( dialog_GoldZombie );
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableScratchCard() {
		isPaused = true;
		Time.timeScale = 0;

		ShowDialog(dialog_scratchCard);
		// Marks the scratch-card tutorial flag the first time the dialog opens.
		if(!Singleton<TutorialManager>.GetInstance.isScratchCard ) Singleton<TutorialManager>.GetInstance.isScratchCard = true;
	}

	public void DisableScratchCard() {
		DisableDialog(dialog_scratchCard);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}


	// 나가기 팝업 열고 닫기
	public void EnableExitDialog() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog( dialog_exitGame );
	}

	public void DisableExitDialog() {
		DisableDialog( dialog_exitGame );
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	// Exit Dialog 버튼 처리
	public void ExitDialog_Button_NO() {
		if ( dialog_exitGame.activeInHierarchy ) {
			DisableExitDialog();
		}
	}

	public void ExitDialog_Button_YES() {
		if ( dialog_exitGame.activeInHierarchy ) {
			// Saves before quitting, and only while the exit dialog is active.
			Singleton<GameManager>.GetInstance.SaveCurrentData();
			Application.Quit();
		}
	}

	// 광전사 처치 frenzy 팝업
	public IEnumerator EnabledFrenzyDialog(en_gunners gunner) {

		GameObject popup = null;
		switch(gunner) {
			case en_gunners.DoctorDan:				// 기본총
				popup = frenzyPopup_DoctorDan;
				break;
			case en_gunners.LumberjackLarry:		// 무법자
				popup = frenzyPopup_LumberjackLarry;
				break;
			case en_gunners.FamerPhil:				// 좀비 교수
				popup = frenzyPopup_FamerPhil;
				break;
			case en_gunners.CheerleaderChelsey:		// 해적선장
				popup = frenzyPopup_CheerleaderChelsey;
				break;
			case en_gunners.BabyBen:				// 히어로
				popup = frenzyPopup_BabyBen;
				break;
		}

		// A gunner with no matching case gets no popup. A shown popup closes after 1.3 s of scaled
		// time.
		if ( popup != null ) {
			ShowDialog(popup);
			yield return new WaitForSeconds(1.3f);
			DisableDialog(popup);
		}
	}

	// 설정 팝업 열고 닫기
	public void EnabledSetting() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_settings);
	}

	public void DisableSetting() {
		DisableDialog(dialog_settings);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	// 좀비박멸 초기화 팝업 열고 닫기
	public void EnableMyInfoStatsReset() {
		ShowDialog(dialog_myInfoAskResetStats);
	}

	public void DisableMyInfoStatsReset() {
		DisableDialog(dialog_myInfoAskResetStats);
	}

	public CashShop EnableDialogShop() {
		ShowDialog(dialog_Shop);
		return dialog_Shop.GetComponent<CashShop>();
	}

	public void DisableDialogShop() {
		DisableDialog(dialog_Shop);
	}

	public void EnableCalender() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_calender);
		Singleton<CalendarManager>.GetInstance.Showcalendar();
	}

	public void DisableCalender() {
		DisableDialog(dialog_calender);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}


	public void EnablePostBox() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_postPanel);
		Singleton<PostManager>.GetInstance.InitPostBox();
	}

	public void DisablePostBox() {
		Singleton<PostManager>.GetInstance.ClosePostBox();
		DisableDialog(dialog_postPanel);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableAssess() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_Assess);
	}

	public void DisableAssess() {
		DisableDialog(dialog_Assess);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableGuidePopup() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_Guide);
	}

	public void DisableGuidePopup() {
		try {
		DisableDialog(dialog_Guide);
		// Time resumes only when the list is empty or when every remaining entry is a frenzy
		// popup, since those do not pause. Closing the guide over settings keeps the game paused.
		if (dialogList.Count <= 0) {
			isPaused = false;
			Time.timeScale = ConfigGame.gameSpeed_normal;
		}
		else {
			List<GameObject> result = dialogList.FindAll((GameObject obj) => {
				return obj.Equals(frenzyPopup_DoctorDan) || obj.Equals(frenzyPopup_LumberjackLarry) || obj.Equals(frenzyPopup_FamerPhil)
					|| obj.Equals(frenzyPopup_CheerleaderChelsey) || obj.Equals(frenzyPopup_BabyBen);
			});

			if (result.Count == dialogList.Count) {
				isPaused = false;
				Time.timeScale = ConfigGame.gameSpeed_normal;
			}
		}
		}
		catch (Exception) {
		}
	}

	public void EnableNotice() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_notice);
		// Set after ShowDialog so that it replaces the list-index depth.
		dialog_notice.GetComponent<UIPanel> ().depth = 20;
	}

	public void DisableNotice() {
		DisableDialog(dialog_notice);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnableCoupon() {
		// Listed directly, without ShowDialog: no depth or activation is applied here, and the
		// Coupon singleton shows the dialog. Opening does not pause, but DisableCoupon resumes.
		dialogList.Add(dialog_coupon);
		Singleton<Coupon>.GetInstance.EnableCouponDialog();
	}

	public void DisableCoupon() {
		DisableDialog(dialog_coupon);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}


	public void EnablePause() {
		isPaused = true;
		Time.timeScale = 0;
		ShowDialog(dialog_pauseGame);
	}

	public void DisablePause() {
		DisableDialog(dialog_pauseGame);
		isPaused = false;
		Time.timeScale = ConfigGame.gameSpeed_normal;
	}

	public void EnabledUnlockGunner(en_gunners gunnertype) {
		dialog_gunnerUnlocked.GetComponent<GunnerUnlocked>().SetGunner(gunnertype);
		ShowDialog(dialog_gunnerUnlocked);
	}

	public void DisableUnlockGunner() {
		DisableDialog(dialog_gunnerUnlocked);
	}

	public void EnabledTimeTravel() {
		ShowDialog(dialog_Timetravel);
	}

	public void DisableTimeTravel() {
		DisableDialog(dialog_Timetravel);
	}

	public void TimeTravelDialog_Button_NO() {
		DisableTimeTravel();
	}

	public void TimeTravelDialog_Button_YES() {
		// Training mode is exited before the time-travel flag is set.
		if ( Singleton<StageController>.GetInstance.gameMode == en_mode.TraningMode ) {
			Singleton<Player>.GetInstance.ExitTraningMode(false);
		}

		Singleton<Player>.GetInstance.isTimeTravel = true;
		DisableTimeTravel();
		// Closing the calendar also resumes normal speed before the flow starts.
		DisableCalender();

		// 실제 타임머신 작동 코드를 시작함
		StartCoroutine(TimeTravelFlow());
	}

	/// <summary>
	/// Stops the stage's coroutines and spawning, then clears zombies. Normal speed is forced
	/// because WaitForSeconds uses scaled time and would never finish at timeScale 0. After the
	/// effect and the player's time travel, the stage and cut-scene coroutines run strictly one
	/// after another. Only then are the new day's spawn list built, the zombies loaded and the game
	/// started.
	/// </summary>
	private IEnumerator TimeTravelFlow(){
		StageController stageCtrl = Singleton<StageController>.GetInstance;
		stageCtrl.StopAllCoroutines();	
		stageCtrl.spawnStop = true;
		Singleton<ZombieController>.GetInstance.ClearStageZombie();
		Time.timeScale = ConfigGame.gameSpeed_normal;
		EnableBlackBG();
		Singleton<BottomUIController>.GetInstance.ResetTab();
		travelEffect.SetActive(true);
		yield return new WaitForSeconds(3f);
		travelWhite.gameObject.SetActive(true);
		travelEffect.SetActive(false);
		yield return StartCoroutine(Singleton<Player>.GetInstance.TimeTravel());
		
		// The white overlay's tween restarts from the beginning. Its duration is awaited again
		// after the cut scene.
		travelWhite.GetComponent<TweenAlpha>().ResetToBeginning();
		travelWhite.GetComponent<TweenAlpha>().PlayForward();
		Singleton<Player>.GetInstance.isTimeTravel = false;

		DisableBlackBG();

		yield return StartCoroutine(stageCtrl.ReadyDay());
		yield return StartCoroutine(cutSceneCtrl.ChangeStageAndDay());
		yield return StartCoroutine(stageCtrl.ReadyWave());
		yield return StartCoroutine(cutSceneCtrl.ChangeStageAndDay_End());

		//좀비아틀라스는 디졸브 끝나기 전에 변경되면 거슬림
		//토탈일수에 따라 인덱스 재계산
		yield return new WaitForSeconds(travelWhite.GetComponent<TweenAlpha>().duration + 0.2f);
		travelWhite.gameObject.SetActive(false);

		// The spawn list is taken only after the cut scene, so it uses the currentDay reached
		// after ReadyDay.
		stageCtrl.listSpawnSeq = stageCtrl._stageInfo.GetZombieList( stageCtrl.currentDay );

		// 사용하지 않는 백그라운드 삭제, 로딩 시작
		yield return StartCoroutine(Singleton<ContentLoader>.GetInstance.LoadZombieObj());

		stageCtrl.StartGame();
	}

	public void DisableTravelEffect() {
		travelBlackBG.SetActive(true);
		travelWhite.gameObject.SetActive(true);
		travelEffect.SetActive(false);
	}

	public IEnumerator ShowClearEffect() {
		// Normal speed is forced so that the scaled-time waits below can finish.
		Time.timeScale = ConfigGame.gameSpeed_normal;
		EnableBlackBG();

		Singleton<BottomUIController>.GetInstance.ResetTab();

		clearTicketEffect.SetActive(true);

		yield return new WaitForSeconds(2f);

		clearTicketWhite.gameObject.SetActive(true);
		clearTicketWhite.GetComponent<TweenAlpha>().ResetToBeginning();
		clearTicketWhite.GetComponent<TweenAlpha>().PlayForward();

		yield return new WaitForSeconds(1f);

		clearTicketEffect.SetActive(false);
		DisableBlackBG();
	}

	public void EnableUpdate(){
		ShowDialog(dialog_update);
		// Depth 20 is applied after ShowDialog so that it replaces the list index.
		dialog_update.GetComponent<UIPanel> ().depth = 20;

		// Looks up the child named "Button_YES" and adds UpdateVersionManager.OnClickUpdate to its
		// click delegates.
		UIEventTrigger uiET = dialog_update.transform.FindChild("Button_YES").GetComponent<UIEventTrigger>();
		EventDelegate ed = new EventDelegate(Singleton<UpdateVersionManager>.GetInstance,"OnClickUpdate");
		EventDelegate.Add (uiET.onClick,ed);
	}

	public void EnableServerCheck(){		
		ShowDialog(dialog_serverCheck);
		dialog_serverCheck.GetComponent<UIPanel> ().depth = 20;
	}
}
