/*
 * Drives one ad-reward button. On enable it reads this ad type's cooldown end time, in DateTime
 * ticks, from AdManager. It then either greys the button and starts a countdown coroutine, or
 * shows the ready label. A click while not cooling asks AdManager to show an ad. On success
 * AdCallback grants the reward, stores a new cooldown end through CompleteAD and re-runs OnEnable
 * to redraw. isCoolTime is the flag shared by all three paths.
 */
using UnityEngine;
using System.Collections;

public class AdsDisplayController : MonoBehaviour {

	public en_adsType			adsType;
	public GameObject			newIcon;
	public UILabel				label_time;
	public UISprite				image_button;
	public Color[]				buttonColor;
	
	/// <summary>
	/// Held in DateTime ticks (100 ns units), so it compares directly with DateTime.Now.Ticks.
	/// </summary>
	private long				_coolEndTime;
	private float				_timer;
	private System.Text.StringBuilder _timeString;
	private bool				isCoolTime;

	private Player				_player;
	private AdManager			_adManager;
	private DialogManager		_dialogManager;

	void Awake(){
		_player = Singleton<Player>.GetInstance;
		_adManager = Singleton<AdManager>.GetInstance;
		_dialogManager = Singleton<DialogManager>.GetInstance;
	}

	void OnEnable () {
		_timeString = new System.Text.StringBuilder();

		switch (adsType) {
		case en_adsType.video_diamond :
			isCoolTime = _adManager.isCool_Ad_Diamond;
			_coolEndTime = _adManager.Ad_diamondCool_end_sec;
			break;
		case en_adsType.video_scratchCard :
			isCoolTime = _adManager.isCool_Ad_ScratchCard;
			_coolEndTime = _adManager.Ad_scratchCardCool_end_sec;
			break;
		case en_adsType.video_gold :
			isCoolTime = _adManager.isCool_Ad_Gold;
			_coolEndTime = _adManager.Ad_goldCool_end_sec;
			break;
		default:
			break;
		}
		
		// The tick comparison overrides the flag read above. An adsType outside the switch keeps
		// the previous end time, which is 0 at first, so the button counts as ready.
		if (System.DateTime.Now.Ticks <= _coolEndTime) {
			isCoolTime = true;
		} else  {
			isCoolTime = false;
		}
		
		if (isCoolTime) {
			newIcon.SetActive(false);
			// buttonColor is indexed by en_buttonStatus, so it needs at least two entries.
			image_button.color = buttonColor[(int)en_buttonStatus.OFF];
			StartCoroutine(DisplayCoolTime());
		} else {
			newIcon.SetActive(true);
			image_button.color = buttonColor[(int)en_buttonStatus.ON];
			label_time.text = Localization.Get("shop_ads_button");
		}
	}

	IEnumerator DisplayCoolTime(){
		while(System.DateTime.Now.Ticks <= _coolEndTime){
			// 쿨타임이 아직 종료 안됐으면...
			isCoolTime = true;
			// Integer division by 10,000,000 ticks per second drops fractions. For example,
			// 1,235,000,000 ticks left gives 123 s, shown as "02:03".
			_timer = (_coolEndTime - System.DateTime.Now.Ticks) / 10000000;		// 남은 초 계산. (tick >> 10000000= sec )
			_timeString.Length = 0;
			_timeString.Append(Mathf.Floor(_timer / 60).ToString("00"));
			_timeString.Append(":");
			_timeString.Append((_timer % 60).ToString("00"));
			label_time.text = _timeString.ToString();
			// Passes an absolute real-time target one second ahead, then redraws.
			yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1));
		}
		// 쿨다운 상태 해제 
		isCoolTime = false;
		label_time.text = Localization.Get("shop_ads_button");
	}

	public void OnClickPlayAd () {
		if (!isCoolTime) { // 쿨 상태가 아니면.
			_adManager.ShowAd(new AdCallback(AdCallback));
		}
	}

	public void AdCallback(bool isOk){
		if (isOk){
			isCoolTime = true;
			// 버튼 전체 쿨타임 설정.
			switch (adsType){
			case en_adsType.video_diamond:
				// 다이아 지급
				_player.AddDiamond(AdManager.AD_DIAMOND);
				_dialogManager.NotificationMessage(Localization.Get("ads_diamond_give"));
				// Cooldown seconds become ticks as sec × 1000 ms × 10,000 ticks per ms.
				_adManager.CompleteAD(en_adsType.video_diamond	, System.DateTime.Now.Ticks + (long)(AdManager.AD_DIAMONDCOOL_SEC * 1000 * 10000));
				break;
			case en_adsType.video_scratchCard:
				_player.AddScratchCard(AdManager.AD_SCRATCHCARD);
				_dialogManager.NotificationMessage(Localization.Get("ads_scratchCard_give"));
				_adManager.CompleteAD(en_adsType.video_scratchCard	, System.DateTime.Now.Ticks + (long)(AdManager.AD_SCRATCHCARDCOOL_SEC * 1000 * 10000));
				break;
			case en_adsType.video_gold:
				// 골드 줌.
				BigNumbers.BigNumber tempReward = 500f * Mathf.Pow(1.6f, Singleton<StageController>.GetInstance.currentDay - 1);
				
				if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Wallet.ToString())) {
					int tempLevel = Singleton<Player>.GetInstance.zwCount[en_zwAccessorys.Wallet.ToString()];
					// Each Wallet level adds 25%, so level 2 turns 1280 into 1920.
					_player.AddGold(tempReward * (1 + 0.25 * tempLevel), false);
				} else {
					_player.AddGold(tempReward, false);
				}
				_dialogManager.NotificationMessage(Localization.Get("ads_gold_give"));
				_adManager.CompleteAD(en_adsType.video_gold			, System.DateTime.Now.Ticks + (long)(AdManager.AD_GOLDCOOL_SEC * 1000 * 10000));
				break;
			default:
				break;
			}
			// Re-reads the end time just stored, which greys the button and starts a fresh
			// countdown.
			OnEnable();
		}
	}

	enum en_buttonStatus : int {
		ON = 0,
		OFF,
	}
}
