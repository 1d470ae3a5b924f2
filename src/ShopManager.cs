/*
 * Runs the shop panel. On enable it works out the gold offered for diamonds from the current day
 * and the Wallet level, and writes the offer labels. While enabled, a coroutine turns each
 * diamond-priced button on or off every frame based on the diamond balance. Real-money buttons
 * only pass a product id to IAPmanager. The scratch-card and gold buttons re-check the balance,
 * spend diamonds, grant the item and show a notice, ignoring any exception.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour {
	// 표시 문자열 설정 
	public UILabel[] diaToGold;

	/// <summary>
	/// Three offer tiers. Index 0 is labelled free, while 1 and 2 are bought with diaToGoldPrice[0]
	/// and [1].
	/// </summary>
	public BigNumbers.BigNumber[] diaToGold_gold = new BigNumbers.BigNumber[3];
	/// <summary>
	/// Price i pairs with gold tier i+1 in OnClickGold1/2. The button texts "10" and "100" are
	/// written separately in UpdateDiaToGold.
	/// </summary>
	public BigNumbers.BigNumber[] diaToGoldPrice = new BigNumbers.BigNumber[]{10, 100};
	public UILabel[] diaToGoldButtonLabel;
	public UIButton[] diaToGoldButton;
	[ReadOnlyAttribute]
	public int[] premiumScratchCard_card = new int[]{1, 5, 11};
	public BigNumbers.BigNumber[] _premiumScratchCard_Price = new BigNumbers.BigNumber[]{100, 500, 1000};
	public UIButton[] scratchCardButton;
	private Player _player;
	private AdManager _adManager;
	private DialogManager _dialogManager;

	void Awake(){
		_player = Singleton<Player>.GetInstance;
		_adManager = Singleton<AdManager>.GetInstance;
		_dialogManager = Singleton<DialogManager>.GetInstance;
	}

	void OnEnable () {
		UpdateDiaToGold();
		// Unity stops this coroutine when the object is deactivated, so each enable starts it
		// again.
		StartCoroutine(CheckHaveDiamond());
	}

	IEnumerator CheckHaveDiamond(){
		while(true) {
			// 다이아가 충분 하지 않으면 버튼 눌리지 않도록 설정. 
			if (_player.diamond < diaToGoldPrice[0].ToIntString()) {
				diaToGoldButton[0].isEnabled = false;
			} else {
				diaToGoldButton[0].isEnabled = true;
			}
			if (_player.diamond < diaToGoldPrice[1].ToIntString()) {
				diaToGoldButton[1].isEnabled = false;
			} else {
				diaToGoldButton[1].isEnabled = true;
			}
			if (_player.diamond < _premiumScratchCard_Price[0].ToIntString()) {
				scratchCardButton[0].isEnabled = false;
			} else {
				scratchCardButton[0].isEnabled = true;
			}
			if (_player.diamond < _premiumScratchCard_Price[1].ToIntString()) {
				scratchCardButton[1].isEnabled = false;
			} else {
				scratchCardButton[1].isEnabled = true;
			}
			if (_player.diamond < _premiumScratchCard_Price[2].ToIntString()) {
				scratchCardButton[2].isEnabled = false;
			} else {
				scratchCardButton[2].isEnabled = true;
			}
			yield return null;
		}
	}
	
	private void UpdateDiaToGold(){
		// With Wallet level 2 this becomes 1 + 0.5 = 1.5.
		float tempPerk = 1;	// 퍽 적용 수치 
		if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Wallet.ToString())) {
			int tempLevel = Singleton<Player>.GetInstance.zwCount[en_zwAccessorys.Wallet.ToString()];
			tempPerk = 1 + (0.25f * tempLevel);
		}
		
		BigNumbers.BigNumber _goldBonus = 1.6f;	// 지급되는 골드 계수
		// Day 1 gives 500 × 1.6^0 = 500, and day 3 gives 1280, stored as a whole number.
		diaToGold_gold[0] = (500 * _goldBonus.Pow(Singleton<StageController>.GetInstance.currentDay - 1)).ToIntString();
		if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Wallet.ToString())) {
			// Without a Wallet the text adds a yellow "free" tag using NGUI colour markup,
			// [FFFF00]…[-].
			diaToGold[0].text = Localization.Get("gold_up") + Singleton<GameUtil>.GetInstance.GetNumberFormat(diaToGold_gold[0] * tempPerk) + "[-]";
		} else {
			diaToGold[0].text = Localization.Get("gold_up") + Singleton<GameUtil>.GetInstance.GetNumberFormat(diaToGold_gold[0]) + "[FFFF00](" + Localization.Get("shop_Free") + ")[-]" ;
		}
		diaToGoldButtonLabel[0].text = "FREE";
		
		// 450 × 1.6^(day+1). On day 1 that is 450 × 2.56 = 1152.
		diaToGold_gold[1] = (450 * _goldBonus.Pow(Singleton<StageController>.GetInstance.currentDay + 1)).ToIntString();
		if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Wallet.ToString())) {
			diaToGold[1].text = Localization.Get("gold_up") + Singleton<GameUtil>.GetInstance.GetNumberFormat(diaToGold_gold[1] * tempPerk);
		} else {
			diaToGold[1].text = Localization.Get("gold_up") + Singleton<GameUtil>.GetInstance.GetNumberFormat(diaToGold_gold[1]);
		}
		diaToGoldButtonLabel[1].text = "10";
		
		// Eight days ahead of the base. On day 1 it is 450 × 1.6^8 ≈ 19,327.
		diaToGold_gold[2] = (450 * _goldBonus.Pow(Singleton<StageController>.GetInstance.currentDay + 7)).ToIntString();
		if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Wallet.ToString())) {
			diaToGold[2].text = Localization.Get("gold_up") + Singleton<GameUtil>.GetInstance.GetNumberFormat(diaToGold_gold[2] * tempPerk);
		} else {
			diaToGold[2].text = Localization.Get("gold_up") + Singleton<GameUtil>.GetInstance.GetNumberFormat(diaToGold_gold[2]);
		}
		diaToGoldButtonLabel[2].text = "100";
	}

	////////////////////////////
	// 버튼 이벤트 제어
	////////////////////////////
	public void OnClickDiamond1()
	{
		// The purchase result is handled inside IAPmanager; nothing here waits for it.
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_50);
	}
	
	// Button OnClick Event 
	public void OnClickDiamond2()
	{
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_300);
	}
	
	// Button OnClick Event 
	public void OnClickDiamond3()
	{
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_650);
	}
	
	// Button OnClick Event 
	public void OnClickDiamond4()
	{
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_1950);
	}
	
	// Button OnClick Event 
	public void OnClickDiamond5()
	{
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_7500);
	}

	// Button OnClick Event 
	public void OnClickPackage1()
	{
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.package_1);
	}
	
	// Button OnClick Event 
	public void OnClickPackage2()
	{
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.package_2);
	}
	
	// Button OnClick Event 
	public void OnClickPackage3()
	{
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.package_3);
	}
	
	// Button OnClick Event 
	public void OnClickPackage4()
	{
		Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.package_4);
	}
	
	// Button OnClick Event 
	public void OnClickScratchCard1(){
		try	{
			// The balance is checked again on click because button states only change once per
			// frame. Diamonds are spent before the cards are added. Any exception is caught and
			// dropped, so no notice appears.
			if (_player.diamond >= _premiumScratchCard_Price[0].ToIntString()){
				_player.UseDiamond(_premiumScratchCard_Price[0]);
				_player.AddPremiumScratchCard(premiumScratchCard_card[0]);
				Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("noti_successBuy"));
			}
		} catch (System.Exception){
		}
	}
	
	// Button OnClick Event 
	public void OnClickScratchCard2(){
		try	{
			if (_player.diamond >= _premiumScratchCard_Price[1].ToIntString()){
				_player.UseDiamond(_premiumScratchCard_Price[1]);
				_player.AddPremiumScratchCard(premiumScratchCard_card[1]);
				Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("noti_successBuy"));
			}
		} catch (System.Exception){
		}
	}
	
	// Button OnClick Event 
	public void OnClickScratchCard3(){
		try	{
			if (_player.diamond >= _premiumScratchCard_Price[2].ToIntString()){
				_player.UseDiamond(_premiumScratchCard_Price[2]);
				_player.AddPremiumScratchCard(premiumScratchCard_card[2]);
				Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("noti_successBuy"));
			}
		} catch (System.Exception){
		}
	}
	
	// Button OnClick Event 
	public void OnClickGold1(){
		try	{
			if (_player.diamond >= diaToGoldPrice[0].ToIntString()){
				_player.UseDiamond(diaToGoldPrice[0]);
				if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Wallet.ToString())) {
					int tempLevel = Singleton<Player>.GetInstance.zwCount[en_zwAccessorys.Wallet.ToString()];
					// Uses the amount computed at the last enable, scaled by 1 + 0.25 × Wallet
					// level in double math.
					_player.AddGold(diaToGold_gold[1] * (1 + 0.25 * tempLevel), true);
				} else {
					_player.AddGold(diaToGold_gold[1], true);
				}
				Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("noti_successBuy"));
			}
		} catch (System.Exception){
		}
	}
	
	// Button OnClick Event 
	public void OnClickGold2(){
		try	{
			if (_player.diamond >= diaToGoldPrice[1].ToIntString()){
				_player.UseDiamond(diaToGoldPrice[1]);
				if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Wallet.ToString())) {
					int tempLevel = Singleton<Player>.GetInstance.zwCount[en_zwAccessorys.Wallet.ToString()];
					// Same flow as OnClickGold1, using the second price and the third gold tier.
					_player.AddGold(diaToGold_gold[2] * (1 + 0.25 * tempLevel), true);
				} else {
					_player.AddGold(diaToGold_gold[2], true);
				}
				Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("noti_successBuy"));
			}
		} catch (System.Exception){
		}
	}
}
