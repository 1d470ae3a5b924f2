/*
 * Shows a zombie's floating damage numbers, HP gauge and speech bubble. Damage labels are reused
 * in rotation, and each has its own position, alpha and scale tween at the same index.
 */
using UnityEngine;
using System.Collections;
using BigNumbers;

public class ZombieUI : MonoBehaviour 
{
	public UILabel bubbleLabel;
	public TweenAlpha bubbleAlphaTweenCompo;
	public UISprite spriteHpGage;
	public UILabel[] damageLabelArr;
	public TweenPosition[] tweenPosArr;
	public TweenAlpha[] tweenAlphaArr;
	public TweenScale[] tweenScaleArr;

	public en_effectSound zombieBubbleSound;

	/// <summary>
	/// Index of the next damage label to reuse, which wraps to 0 after the last one.
	/// </summary>
	private int currentDamageLagel;
	private float rnadomXrange;
	private Vector3 rnadomFromPosition;
	private Vector3 rnadomToPosition;

	public void ShowDamageLabel(BigNumber damage)
	{
		this.SetVisibleHpGage(true);

		// The tween arrays must be at least as long as damageLabelArr, since they share this
		// index.
		this.damageLabelArr[this.currentDamageLagel].text = "-" + Singleton<GameUtil>.GetInstance.GetNumberFormat(damage);
		this.damageLabelArr[this.currentDamageLagel].enabled = true;
		
		this.tweenPosArr[this.currentDamageLagel].ResetToBeginning();
		this.tweenAlphaArr[this.currentDamageLagel].ResetToBeginning();
		this.tweenScaleArr[this.currentDamageLagel].ResetToBeginning();
		
		this.tweenPosArr[this.currentDamageLagel].PlayForward();
		this.tweenAlphaArr[this.currentDamageLagel].PlayForward();
		this.tweenScaleArr[this.currentDamageLagel].PlayForward();

		++this.currentDamageLagel;
		// With three labels the order is 0, 1, 2, 0, so a fourth hit restarts the first label's
		// tweens.
		if(this.currentDamageLagel >= this.damageLabelArr.Length)
			this.currentDamageLagel = 0;
	}

	public void SetVisibleHpGage(bool visible)
	{
		this.spriteHpGage.gameObject.SetActive(visible);
	}

	public void SetHpGageUI(float gage)
	{
		this.spriteHpGage.fillAmount = gage;
	}

	public IEnumerator ShowBubble(string key)
	{
		// The object with this exact name never shows a bubble.
		if(this.name.Equals("targetZombie0(Clone)"))			yield break;

		this.bubbleLabel.GetComponent<UILocalize>().key = key;
        this.bubbleLabel.gameObject.SetActive(true);
        this.bubbleAlphaTweenCompo.ResetToBeginning();
        this.bubbleAlphaTweenCompo.from = 0f;
        this.bubbleAlphaTweenCompo.to = 1f;
        this.bubbleAlphaTweenCompo.PlayForward();
		Singleton<SoundManager>.GetInstance.PlaySFX(this.zombieBubbleSound);
        // The bubble fades in, holds for ConfigGame.durationBubble, then starts fading out, and
        // the label is hidden 0.3 s later.
        yield return new WaitForSeconds(ConfigGame.durationBubble);

        // Unity's null check also catches components destroyed during the wait.
        if(this.bubbleAlphaTweenCompo != null)
        {
            this.bubbleAlphaTweenCompo.ResetToBeginning();
            this.bubbleAlphaTweenCompo.from = 1f;
            this.bubbleAlphaTweenCompo.to = 0f;
            this.bubbleAlphaTweenCompo.PlayForward();
        }

        yield return new WaitForSeconds(0.3f);

        if(this.bubbleLabel != null)
        {
            this.bubbleLabel.gameObject.SetActive(false);
        }
	}
}
