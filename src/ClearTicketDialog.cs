/*
 * Spends the chosen clear tickets and diamonds to end the current stage at once. If payment
 * succeeds it leaves training mode, halts spawning, removes stage zombies, plays the clear effect,
 * waits 1.5 real seconds and passes the total count to the stage controller; if diamonds run short
 * it opens the cash shop instead.
 */
using UnityEngine;
using System.Collections;

public class ClearTicketDialog : MonoBehaviour {
	
	#region Field
	public UIGrid				gridIcons;
	public UILabel				boomCount;
	public UILabel				diaCount;

	public GameObject			clearIcon;
	public GameObject			diaIcon;

	public int					useBoomCount = 0;
	public int					useDiaCount = 0;

	private StageController		stgCnt;
	private CalendarManager		caledarMng;
	#endregion 

	#region MonoBehaviour
	private void Awake () {
		stgCnt = StageController.GetInstance;
		caledarMng = CalendarManager.GetInstance;
	}
	#endregion

	#region OnClickEvent
	public IEnumerator Use() {
		if(PayCost()) {
			if(stgCnt.gameMode == en_mode.TraningMode) {
				Player.GetInstance.ExitTraningMode(false);
			}
			StageClear ();
			
			DialogManager.GetInstance.DisableCalender();
			StartCoroutine(DialogManager.GetInstance.ShowClearEffect());
			yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1.5f));
			
			// Started on the stage controller itself after StageClear stopped all of its
			// coroutines, so that stop does not cut this one off.
			stgCnt.StartCoroutine(stgCnt.UseClearTicket(useBoomCount + useDiaCount));
		}
	}
	#endregion


	private bool PayCost() {
		int currentDia = System.Convert.ToInt32(Player.GetInstance.diamond.ToIntString());
		// Spending the exact balance is allowed; with 3 wanted and 2 held, the shop opens and
		// nothing is spent.
		if(useDiaCount > currentDia) {
			EnableAskCashShop();
			return false;
		} else {
			Player.GetInstance.UseClearTicket(useBoomCount);
			Player.GetInstance.UseDiamond(useDiaCount);
			return true;
		}
	}

	private void StageClear() {
		stgCnt.StopAllCoroutines();
		stgCnt.spawnStop = true;

		ZombieController.GetInstance.ClearStageZombie();
	}

	private void EnableAskCashShop() {
		CashShop cashShop = DialogManager.GetInstance.EnableDialogShop();
		cashShop.ActiveDisable += OnDisableShopDialog;
	}

	public void OnDisableShopDialog(CashShop shop) {
		DialogManager.GetInstance.DisableDialogShop();
		// Unsubscribing here keeps later shop openings from stacking this handler.
		shop.ActiveDisable -= OnDisableShopDialog;

		caledarMng.uiCompo.diaLabel.text = Player.GetInstance.diamond.ToIntString();
	}
}
