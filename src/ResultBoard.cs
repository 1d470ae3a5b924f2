/*
 * Runs the bonus result screen. On enable it fills the grade counts, randomizes the reward slot
 * amounts and hides everything. It then reveals the elements in sequence, ending with a spinning
 * rank sprite and the gold and scratch card totals. Players can spend diamonds to roll for one
 * remaining slot or buy them all, with prices as powers of two that grow with the slots already
 * taken. A countdown or the confirm button grants the stage rewards and ends the stage; isGambling
 * holds these back while a roll runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BigNumbers;
using UnityEngine;


public class ResultBoard : MonoBehaviour {
	
	/// <summary>
	/// The countdown starts from this many seconds and is reset to it on every purchase attempt.
	/// </summary>
	[SerializeField]
	int _countDownMax = 10;
	
	public CashShop dialogCashShop;
	
	public UISprite touchBlack;
	public GameObject touchBlack_front;
	public TweenScale titleSprite;
	public TweenScale titleObj;
	public UILabel[] gradeNum;
	public TweenScale label_desc;
	public TweenScale gamble;
	public GameObject buttonGroup;
	public GameObject bonusButtonGroup;
	public UILabel countDown;
	public UILabel label_dia;
	public BonusCompensationItem[] itemArray;
	public UILabel oneBonusPriceLabel;
	public UILabel allBonusPriceLabel;

	public TweenPosition division_top;
	public TweenPosition division_bottom;

	List<BonusCompensationItem> _itemList;
	/// <summary>
	/// _itemList holds the slots still available and _GetItemList those already granted. GetItem
	/// moves a slot from the first list to the second, and both counts drive the prices.
	/// </summary>
	List<BonusCompensationItem> _GetItemList;
	
	/// <summary>
	/// BonusPlayer.rank is used directly as an index into these sprite names.
	/// </summary>
	string[] gradeText = {
		"icon_Grade_S",
		"icon_Grade_A",
		"icon_Grade_B",
		"icon_Grade_C",
		"icon_Grade_D",
		"icon_Grade_E",
		"icon_Grade_F"
		};
	
	/// <summary>
	/// The nth purchase costs 2 to the power n diamonds: 1, then 2, then 4.
	/// </summary>
	readonly BigNumber _bonusBasePrice = 2;

	int _downTime;
	StringBuilder _timerString;

	GameUtil _gameUtil;
	DataManager _dataManage;
	BonusPlayer _bonusPlayer;
	SoundManager _sound;

	public GameObject resultWindow;

	public UILabel scoreNum;
	
	public GameObject rewardPanel;
	public UILabel goldNum;

	public UISprite spriteRank;
	
	public UILabel scratchCardNum;
	
	WaitForSeconds waitSec;

	[HideInInspector]
	public bool isGambling;
	
	void OnEnable()
	{
		_gameUtil 		= Singleton<GameUtil>.GetInstance;
		_dataManage 	= Singleton<MiniGameManager>.GetInstance.datamanager;
		_bonusPlayer 	= Singleton<MiniGameManager>.GetInstance.bonusPlayer;
		_sound 			= Singleton<SoundManager>.GetInstance;

		// Order matters here: InitGamble creates the lists that UpdateDiamond, called from
		// InitAnimUI, reads.
		UpdateCounter();
		InitGamble();
		InitAnimUI();
		StartCoroutine(AnimBonusResult());
	}

	void UpdateCounter()
	{
		// Slot 0 shows the combo total, so the grade loop starts at 1 and never reads
		// totalGradeNumArr[0].
		gradeNum[0].text	= _bonusPlayer.totalComboNum.ToString();
		for(int i = 1; i < _bonusPlayer.totalGradeNumArr.Length; i++)
		{
			gradeNum[i].text 	= _bonusPlayer.totalGradeNumArr[i].ToString();
		}
	}
	void InitAnimUI()
	{
		touchBlack_front.SetActive(false);
		_timerString = new StringBuilder();
		touchBlack.alpha = 0;
		titleSprite.gameObject.SetActive(false);
		titleObj.gameObject.SetActive(false);
		division_top.gameObject.SetActive(false);
		division_bottom.gameObject.SetActive(false);
		spriteRank.gameObject.SetActive(false);
		for(int i = 0; i < gradeNum.Length; i++)
		{
			gradeNum[i].transform.parent.gameObject.SetActive(false);
		}
		scoreNum.transform.parent.gameObject.SetActive(false);
		rewardPanel.SetActive(false);
		label_desc.gameObject.SetActive(false);
		gamble.gameObject.SetActive(false);
		buttonGroup.gameObject.SetActive(false);
		countDown.gameObject.SetActive(false);
		
		_downTime = _countDownMax;
		
		UpdateDiamond();
	}
	
	IEnumerator AnimBonusResult()
	{
		yield return new WaitForSeconds(0.2f);
		
		TweenAlpha.Begin(touchBlack.gameObject, 1f, 0.8f);
		
		yield return new WaitForSeconds(0.2f);	// 잠시 대기
		titleSprite.gameObject.SetActive(true);
		titleSprite.ResetToBeginning();
		titleSprite.PlayForward();
		yield return new WaitForSeconds(titleSprite.duration);	// 잠시 대기
		
		titleObj.gameObject.SetActive(true);
		titleObj.ResetToBeginning();
		titleObj.PlayForward();
		yield return new WaitForSeconds(titleObj.duration);	// 잠시 대기

		// Each counter row appears 0.2 seconds after the previous one.
		for(int i = 0; i < gradeNum.Length; i++)
		{
			gradeNum[i].transform.parent.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);	// 잠시 대기
		}	// 등급들 섬머리
		scoreNum.transform.parent.gameObject.SetActive(true);	// 콤보 섬머리
		
		yield return StartCoroutine(RankAnim());
		
		goldNum.text = _gameUtil.GetNumberFormat(Singleton<BonusPlayer>.GetInstance.GetTotalGold());
		scratchCardNum.text = "x " + Singleton<BonusPlayer>.GetInstance.GetScratchCardNum();
		
		rewardPanel.SetActive(true);
		
		_sound.PlaySFX (en_effectSound.result);
		
		yield return new WaitForSeconds(0.5f);	// 잠시 대기
		
		buttonGroup.gameObject.SetActive(true);
	}
	
	IEnumerator RankAnim()
	{
		WaitForSeconds waitSec = new WaitForSeconds(0.05f);
		
		spriteRank.gameObject.SetActive(true);
		
		_sound.PlaySFX(en_effectSound.se_itemSlot);
	
		int grade = 0;
		// Cycles the seven sprites every 0.05 seconds for 30 steps, about 1.5 seconds, before
		// settling on the actual rank.
		for(int i = 0; i < 30; i++)
		{
			spriteRank.spriteName = gradeText[grade];
			yield return waitSec;
			grade++;
			if(grade >= gradeText.Length)
			{
				grade = 0;
			}
		}
		spriteRank.spriteName = gradeText[(int)Singleton<BonusPlayer>.GetInstance.rank];
		
		// Only rank values 0 and 1 get the scale pop.
		if((int)Singleton<BonusPlayer>.GetInstance.rank < 2)
		{
			spriteRank.GetComponent<TweenScale>().PlayForward();
		}
		
		_sound.PlaySFX (en_effectSound.result);
	}

	public void UpdateDiamond()
	{
		label_dia.text = _gameUtil.GetNumberFormat(_dataManage.diamond);
		BigNumber price = 0;
		// The buy-all price sums one power for each remaining slot: with 1 taken and 3 left, it is
		// 2 + 4 + 8 = 14.
		for(int i = 0; i < _itemList.Count; i++)
		{
			price += _bonusBasePrice.Pow(_GetItemList.Count + i);
		}
		allBonusPriceLabel.text = _gameUtil.GetNumberFormat(price);
		oneBonusPriceLabel.text = _gameUtil.GetNumberFormat(_bonusBasePrice.Pow(_GetItemList.Count));
	}
	
	public void InitGamble()
	{
		buttonGroup.gameObject.SetActive(false);
		
		_itemList = new List<BonusCompensationItem>();
		_GetItemList = new List<BonusCompensationItem>();

		for(int i = 0; i < itemArray.Length; i++)
		{
			// The int range yields 1 to 5, so each slot gets 10 to 50 in steps of 10.
			switch(UnityEngine.Random.Range(1,6))
			{
				case 1:
					itemArray[i].itemCount = 10;
					break;
				
				case 2:
					itemArray[i].itemCount = 20;
					break;	
				
				case 3:
					itemArray[i].itemCount = 30;
					break;	
				
				case 4:
					itemArray[i].itemCount = 40;
					break;	
				
				case 5:
					itemArray[i].itemCount = 50;
					break;	
				
				default:
					itemArray[i].itemCount = 10;
					break;
			}
			
			itemArray[i].label_itemCount.text = itemArray[i].itemCount.ToIntString();
			_itemList.Add(itemArray[i]);
		}
		// The first slot's marker is lit before any roll.
		_itemList[0].item_get.gameObject.SetActive(true);

		
	}
	
	public IEnumerator PlayGamble(int numberOfRound)
	{
		if(_itemList.Count == 1)
		{
			yield return StartCoroutine(GetItem(_itemList[0]));
		}
		else
		{
			// The spin makes four passes over the remaining slots. Each step starts at 0.1/n
			// seconds and grows by half that after each full pass; with 4 slots, steps start at
			// 0.025 seconds.
			float delay = 0.1f / _itemList.Count;
			float stepDelay = delay;
			for(int i = 0; i < _itemList.Count * 4; i++)
			{
				_itemList[i%_itemList.Count].item_get.gameObject.SetActive(true);
				_sound.PlaySFX(en_effectSound.se_itemSlot_result);
				yield return new WaitForSeconds(stepDelay);
				_itemList[i%_itemList.Count].item_get.gameObject.SetActive(false);
				
				if(i != 0 && i % _itemList.Count == 0)
				{
					stepDelay += delay / 2.0f;
				}
			}
			
			stepDelay = 0.25f;
			// The stop phase steps through numberOfRound slots at 0.25 seconds each and grants the
			// last one. With 3 slots and 5 rounds, index 4 % 3 = 1 wins.
			for(int i = 0; i < numberOfRound; i++)
			{
				_sound.PlaySFX(en_effectSound.se_itemSlot_result);
				
				_itemList[i%_itemList.Count].item_get.gameObject.SetActive(true);
				if(i != numberOfRound - 1)
				{
					yield return new WaitForSeconds(stepDelay);
					_itemList[i%_itemList.Count].item_get.gameObject.SetActive(false);
				}else
				{
					yield return StartCoroutine(GetItem(_itemList[i % _itemList.Count]));
				}
			}
		}
		
		isGambling = false;
		
		// Once every slot is taken, the buy buttons are hidden; otherwise prices are refreshed for
		// the next purchase.
		if(_itemList.Count <= 0)
		{
			bonusButtonGroup.SetActive(false);
		}
		else
		{
			bonusButtonGroup.SetActive(true);
			UpdateDiamond();
		}

		buttonGroup.gameObject.SetActive(true);
		
		// Started by name so the purchase handlers can stop it by name.
		StartCoroutine("CountDownTimer");
	}
	
	public IEnumerator GetItem(BonusCompensationItem item)
	{
		item.item_get.gameObject.SetActive(true);
		TweenScale tw_scale = item.item_get.GetComponent<TweenScale>();
		tw_scale.ResetToBeginning();
		tw_scale.PlayForward();
		
		yield return new WaitForSeconds(tw_scale.duration);
		item.highLight.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		item.highLight.SetActive(false);
		// The item is granted and moved to the taken list only after the scale tween and the
		// 0.1-second highlight finish.
		item.GiveCompensationItem();
		_GetItemList.Add(item);
		_itemList.Remove(item);
	}
	
	public void OnClickBonus_One()
	{
		if(isGambling == false)
		{
			isGambling = true;
			
			StopCoroutine("CountDownTimer");
			// Both the countdown display and _downTime return to the full value, whether or not
			// the purchase goes through.
			SetTimer(_countDownMax);

			BigNumber price = _bonusBasePrice.Pow(_GetItemList.Count);
			// If diamonds run short, the cash shop opens. isGambling stays true until
			// OnDisableShopDialog clears it, and the countdown stays stopped until then.
			if(_dataManage.diamond < price)
			{
				EnableAskCashShop();
				
				return;
			}
			else
			{
				_dataManage.UseDiamond(price);
				UpdateDiamond();
				for(int i = 0; i < _GetItemList.Count; i++)
				{
					_GetItemList[i].item_get.gameObject.SetActive(false);
				}
				// A single roll lands after 1 to 5 stop steps.
				StartCoroutine(PlayGamble(UnityEngine.Random.Range(1, 6)));
			}
		}

	}
	
	public void OnClickBonus_all()
	{
		if(isGambling == false)
		{
			isGambling = true;

			StopCoroutine("CountDownTimer");
			SetTimer(_countDownMax);

			BigNumber price = 0;
			// This uses the same buy-all formula as UpdateDiamond.
			for(int i = 0; i < _itemList.Count; i++)
			{
				price += _bonusBasePrice.Pow(_GetItemList.Count + i);
			}
			
			if(_dataManage.diamond < price)
			{
				EnableAskCashShop();

				return;
			}
			else
			{
				_dataManage.UseDiamond(price);
				UpdateDiamond();
				for(int i = 0; i < _GetItemList.Count; i++)
				{
					_GetItemList[i].item_get.gameObject.SetActive(false);
				}
				for(int i = 0; i < _itemList.Count; i++)
				{
					StartCoroutine(GetItem(_itemList[i]));
				}
				
				isGambling = false;
				
				bonusButtonGroup.SetActive(false);
				
				UpdateDiamond();
				
				StartCoroutine("CountDownTimer");
			}
		}

	}

	void EnableAskCashShop()
	{
		dialogCashShop.gameObject.SetActive(true);
		// The handler removes itself when the shop closes, so each opening leaves exactly one
		// subscription.
		dialogCashShop.ActiveDisable += OnDisableShopDialog;
	}

	public void OnDisableShopDialog(CashShop shop)
	{
		shop.ActiveDisable -= OnDisableShopDialog;
		shop.gameObject.SetActive(false);		
		isGambling = false;
		
		UpdateDiamond();
		StartCoroutine("CountDownTimer");
	}
	
	IEnumerator CountDownTimer()
	{
		countDown.gameObject.SetActive(true);
		// The loop ends once _downTime falls below 0 or isGambling turns true; either way it then
		// grants rewards and ends the stage. Starting from 10, it shows 10 down to 0.
		while(_downTime >= 0 && isGambling == false)
		{
			SetTimer(_downTime);
			_downTime--;
			yield return new WaitForSeconds(1.0f);
		}
		GiveCompensation();
		Singleton<MiniGameManager>.GetInstance.EndBonusStage();
	}
	private void SetTimer(int time)
	{
		_downTime = time;
		_timerString.Length = 0;
		_timerString.Append("00:");
		// An int of 7 formats as 07, so the label reads 00:07.
		_timerString.Append(string.Format("{0:00.#}", _downTime));
		countDown.text = _timerString.ToString();
	}
	
	void GiveCompensation()
	{
		// Adds the stage's total gold and scratch cards from BonusPlayer to the data manager.
		_dataManage.AddGold(Singleton<BonusPlayer>.GetInstance.GetTotalGold());
		_dataManage.AddScratchCard(Singleton<BonusPlayer>.GetInstance.GetScratchCardNum());
	}

	public void OnClickConfirm()
	{
		// Ignored while a roll is running, so rewards are not granted and the stage does not end
		// until a slot is picked.
		if(isGambling == false)
		{
			touchBlack_front.SetActive(true);
			GiveCompensation();
			Singleton<MiniGameManager>.GetInstance.EndBonusStage();
		}
		
	}
}
