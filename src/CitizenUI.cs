/*
 * Shows a timed speech bubble. It picks a random localization key from one of two pools, fades the
 * label in, holds for ConfigGame.durationBubble, fades out over 0.3 seconds and hides the label.
 * The bubble is used with the under-attack keys when a citizen dies and with the rescue keys when
 * one is saved.
 */
using UnityEngine;
using System.Collections;

public class CitizenUI : MonoBehaviour 
{
	public UILabel bubbleLabel;			//시민 말풍선 텍스트
	public TweenAlpha bubbleAlphaTweenCompo;

	string[] bubbleKeyArr = new string[] {
		"bubbleCitizen0",
		"bubbleCitizen1",
		"bubbleCitizen2",
		"bubbleCitizen3",
		"bubbleCitizen4"
	};

	string[] bubbleUnderAttackKeyArr = new string[] {
		"bubbleCitizen5",
		"bubbleCitizen6",
		"bubbleCitizen7"
	};

	public IEnumerator ShowBubble(bool isUnderAttack) {
		if (isUnderAttack) {
			// Integer Random.Range excludes its upper bound, so every index from 0 to Length-1 can
			// be chosen.
			bubbleLabel.GetComponent<UILocalize>().key = bubbleUnderAttackKeyArr[Random.Range(0, bubbleUnderAttackKeyArr.Length)];
		} else {
			bubbleLabel.GetComponent<UILocalize>().key = bubbleKeyArr[Random.Range(0, bubbleKeyArr.Length)];
		}
		bubbleLabel.gameObject.SetActive(true);
		
		bubbleAlphaTweenCompo.ResetToBeginning();
		// from and to are set again on every call because the fade-out below reverses them.
		bubbleAlphaTweenCompo.from = 0f;
		bubbleAlphaTweenCompo.to = 1f;
		bubbleAlphaTweenCompo.PlayForward();
		
		yield return new WaitForSeconds(ConfigGame.durationBubble);
		
		// Checked after the wait because the component may have been destroyed while the bubble
		// was showing.
		if (bubbleAlphaTweenCompo != null) {
			bubbleAlphaTweenCompo.ResetToBeginning();
			bubbleAlphaTweenCompo.from = 1f;
			bubbleAlphaTweenCompo.to = 0f;
			bubbleAlphaTweenCompo.PlayForward();
		}
		
		yield return new WaitForSeconds(0.3f);
		
		if (bubbleLabel != null) {
			bubbleLabel.gameObject.SetActive(false);
		}
	}
}
