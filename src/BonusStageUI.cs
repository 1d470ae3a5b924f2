/*
 * Runs the bonus-stage screen from intro to payout. ShowTypeMessage starts a looping typing sound,
 * StartDescShake stops it and shakes the description, and OnClickBG, on a tap or four seconds
 * later, closes the start board and brings the timer and gold panels in. At the end ShowResult
 * sends those panels back, counts the gold up in twenty steps, then shows the card and button,
 * whose tap ends the stage through BonusManager.
 */
using UnityEngine;
using System.Collections;

public class BonusStageUI : MonoBehaviour {

	public UILabel timeUI;
	public UISprite goldIcon;
	public UILabel goldLabel;

	public TweenScale tweenScale;
	public GameObject coinEff;

	public GameObject resultBox;
	public UILabel goldResult;
	public TweenScale watchTweenScale;

	/// <summary>
	/// Set by StartAlram so the sound, tween and red color start only on the first call.
	/// </summary>
	bool isAlram;

	public GameObject goldEff1;
	public GameObject goldEff2;

	public GameObject card;
	public GameObject button;

	BigNumbers.BigNumber totalGold;

	string[] goldArr;

	public TweenPosition watchTween;
	public TweenPosition goldtween;

	public BonusStageUtil util;

	public SoundManager sound;
	public GameObject startBoad;
	public TweenAlpha blackBGAlpha;

	public GameObject messageObj;

	public GameObject descObject;

	void Awake()
	{
		sound = Singleton<SoundManager>.GetInstance;

	}

	public void LimitTime(double limitTime)
	{
		timeUI.text = limitTime.ToString();
	}

	public void StartAlram()
	{
		if(!isAlram)
		{
			sound.PlaySFX(en_effectSound.huryup);
			watchTweenScale.PlayForward();
			watchTweenScale.GetComponent<UILabel>().color = Color.red;
			isAlram = true;
		}

	}

	public void StopAlram()
	{
		// Disabling the tween leaves the watch at whatever scale it reached, so the next line puts
		// it back at 1.
		watchTweenScale.enabled = false;
		watchTweenScale.transform.localScale = Vector3.one;
		sound.PlaySFX(en_effectSound.timeOver);

	}

	public void GoldIncreaseAnim(string goldText)
	{
		goldLabel.text = goldText;
		// Rewinding first lets the pop replay from its start on every gain, even while the last
		// one is still running.
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		coinEff.gameObject.SetActive(false);
		coinEff.gameObject.SetActive(true);
	}

	public void ShowResult()
	{
		resultBox.SetActive(true);
		StartCoroutine(StartResultAnim());
	}

	IEnumerator StartResultAnim()
	{
		watchTween.PlayReverse();
		goldtween.PlayReverse();
		yield return new WaitForSeconds(1.0f);

		sound.PlaySFX(en_effectSound.bossResult);

		yield return new WaitForSeconds(1.5f);

		totalGold = Singleton<BonusStagePlayer>.GetInstance.GetGold();
		goldEff1.SetActive(true);

		goldArr = new string[20];

		BigNumbers.BigNumber[] goldValueArr = new BigNumbers.BigNumber[20];

		// Each step adds 5% of the total, so twenty steps reach it: for a total of 1000 the label
		// reads 50, 100, 150 and so on up to 1000.
		BigNumbers.BigNumber goldPart = totalGold * 0.05f;

		for(int i=0;i<goldArr.Length;i++)
		{
			if(i == 0)
			{
				goldValueArr[i] = goldPart;
			}
			else
			{
				goldValueArr[i] = goldValueArr[i-1] + goldPart;
			}
		}

		for(int i=0; i < goldArr.Length; i++)
		{
			goldArr[i] = util.GetNumberFormat(goldValueArr[i]);
		}

		yield return StartCoroutine(GoldLabelAnim());

		card.SetActive(true);

		yield return new WaitForSeconds(0.7f);
		button.SetActive(true);
	}

	IEnumerator GoldLabelAnim()
	{
		sound.PlaySFX(en_effectSound.se_itemSlot);

		// One cached wait is reused for all twenty steps, which take about 1.2 seconds.
		WaitForSeconds waitSec = new WaitForSeconds(0.06f);
		goldResult.gameObject.SetActive(true);
		for(int i=0;i<goldArr.Length;i++)
		{
			goldResult.text = goldArr[i];
			yield return waitSec;
		}

		// The last text is the formatted total itself, not the twentieth summed step.
		goldResult.text = util.GetNumberFormat(totalGold);

	}

	public void OnClickConfirmButton()
	{
		sound.PlaySFX(en_effectSound.Effect_ButtonTab);
		sound.PlaySFX(en_effectSound.se_money_get2);
		StartCoroutine(ClickOrder());
	}

	IEnumerator ClickOrder ()
	{
		// Hiding the button first keeps it from being tapped again during the two-second wait
		// before BonusManager ends the stage.
		button.SetActive(false);
		goldEff2.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		Singleton<BonusManager>.GetInstance.EndBonusStage();
	}

	public void ShowTypeMessage()
	{
		messageObj.SetActive(true);
		// Started by name because StartDescShake and OnClickBG stop it by that same name.
		StartCoroutine ("StartTypeEFf");
	}

	IEnumerator StartTypeEFf()
	{
		yield return new WaitForSeconds (0.1f);

		messageObj.transform.localPosition = Vector3.left * 210.0f;

		while(true)
		{
			sound.PlaySFX(en_effectSound.typewriter);
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void StartDescShake()
	{
		descObject.SetActive(true);
		StartCoroutine(ShakeObj(descObject));
		StopCoroutine("StartTypeEFf");
	}

	IEnumerator ShakeObj (GameObject obj)
	{
		WaitForSeconds waitSec = new WaitForSeconds(1.6f);

		// Calls OnClickBG four seconds after the description appears, whether or not a tap already
		// did.
		Invoke("OnClickBG",4.0f);

		while(true)
		{
			iTween.ShakeRotation(descObject,iTween.Hash("z",5));
			yield return waitSec;
		}
	}

	public void OnClickBG()
	{
		if(!descObject.activeInHierarchy)
		{
			return;
		}

		// Turning off the black background's collider keeps NGUI from sending it more clicks while
		// it fades.
		blackBGAlpha.gameObject.GetComponent<BoxCollider>().enabled = false;

		StopCoroutine("StartTypeEFf");

		blackBGAlpha.PlayForward();

		// These bring the timer and gold panels in; StartResultAnim plays them in reverse at the
		// end.
		watchTween.PlayForward();
		goldtween.PlayForward();

		startBoad.SetActive(false);


	}


}
