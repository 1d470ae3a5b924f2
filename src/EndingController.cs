/*
 * Plays the ending as a chain of six cuts in enum order. Each StartEnding call shows one cut
 * through EndingUI, waits a fixed time and then starts itself for the next cut. After Continue,
 * FinishEnding restores the skill mana UI, stops the music and starts the next day. The skip
 * button stops the running chain by name and restarts it at the following cut.
 */
using UnityEngine;
using System.Collections;

public class EndingController : Singleton<EndingController> {
	
	public enum en_ending { zombieDie, findNote, noteDesc, Survivor, gunners, Continue };
	
	/// <summary>
	/// Tracks the cut on screen so that OnClickSkipButton knows which cut comes next.
	/// </summary>
	en_ending currentEnding = en_ending.zombieDie;

	public EndingUI endingUICompo;

	public GameObject skipButton;
	public GameObject blackBG;
    
    public IEnumerator StartFirstEndingCut() {
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(false);	//스킬마나 UI 끄기
		skipButton.SetActive(true);
		blackBG.SetActive(true);

		Singleton<SoundManager>.GetInstance.PlayBGM(en_effectSound.prologue);

		// Started by name so that OnClickSkipButton can stop it with StopCoroutine("StartEnding").
		yield return StartCoroutine("StartEnding", en_ending.zombieDie);
    }

	IEnumerator StartEnding(en_ending cutScene) {
		currentEnding = cutScene;
		
		// Cuts alternate between a fade and a label animation. Left unskipped, the whole sequence
		// waits 4+5+6+5+5+5 = 30 seconds.
		switch (currentEnding) {
			case en_ending.zombieDie:
				endingUICompo.FadeInOutCutScene(currentEnding);
				yield return new WaitForSeconds(4);
				break;
			case en_ending.findNote:
				endingUICompo.LableAnim(currentEnding);	
				yield return new WaitForSeconds(5);
				break;
			case en_ending.noteDesc:
				endingUICompo.FadeInOutCutScene(currentEnding);
				yield return new WaitForSeconds(6);
				break;
			case en_ending.Survivor:
				endingUICompo.LableAnim(currentEnding);
				yield return new WaitForSeconds(5);
				break;
			case en_ending.gunners:
				endingUICompo.FadeInOutCutScene(currentEnding);
				yield return new WaitForSeconds(5);
				break;
			case en_ending.Continue:
				endingUICompo.LableAnim(currentEnding);
				yield return new WaitForSeconds(5);
				break;
			default:
				FinishEnding();
				break;
		}

		// Advances by enum value; for example, noteDesc (2) is followed by Survivor (3).
		if (cutScene < en_ending.Continue)
			yield return StartCoroutine(
				"StartEnding", 
				cutScene = (en_ending)((int)cutScene + 1)
			);
		else
			FinishEnding();
	}
    
    void FinishEnding() {
		skipButton.SetActive(false);
		blackBG.SetActive(false);
		Singleton<SoundManager>.GetInstance.StopBGM();

		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(true);	//스킬마나 UI 켜기
		// NextDay runs on this object, so it continues after the ending UI is hidden.
		StartCoroutine(Singleton<StageController>.GetInstance.NextDay());
    }

	public void OnClickSkipButton() {
		endingUICompo.HideAllUI();
		
		StopCoroutine("StartEnding");
		
		// Skipping during the last cut finishes the ending immediately instead of advancing past
		// Continue.
		if (currentEnding != en_ending.Continue)
			StartCoroutine(
				"StartEnding", 
				currentEnding = (en_ending)((int)currentEnding + 1)
			);
		else
			FinishEnding();
    }
}
