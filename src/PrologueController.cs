/*
 * Plays the seven prologue scenes in enum order, one StartPrologue coroutine per scene that starts
 * the next when its wait ends, then records completion and starts the intro's load fade. The skip
 * button stops the running scene and jumps to the next one.
 */
using UnityEngine;
using System.Collections;

public class PrologueController : Singleton<PrologueController>
{
	public enum en_prologue
	{
		backgroundDesc0,
		backgroundDesc1,
		applouse2,
		but3,
		sample4,
		zombieFlood5,
		drNamAlone6
	}

	en_prologue currentPrologue;

	readonly int NOT_CLEAR_PROLOGUE = 0;
	
	readonly int CLEAR_PROLOGUE = 1;

	readonly string PROLOGUE_CLEAR_KEY = "prologueSkip";

	public PrologueUI prologueUI;

	public GameObject skipButton;

	public void StartFirstPrologue()
	{
		// Started by name so OnClickSkipButton can stop it with StopCoroutine.
		StartCoroutine("StartPrologue", en_prologue.backgroundDesc0);
		Singleton<SoundManager>.GetInstance.PlayBGM(en_effectSound.prologue);
		skipButton.SetActive(true);
	}

	public IEnumerator StartPrologue(en_prologue prologue)
	{
		currentPrologue = prologue;

		// Scene lengths are 7, 6, 4, 4, 13, 8 and 5 seconds, about 47 seconds without skips.
		switch (prologue)
		{
		case en_prologue.backgroundDesc0:
			prologueUI.LableAnim(currentPrologue);
			yield return new WaitForSeconds(7);
			break;
		case en_prologue.backgroundDesc1:
			prologueUI.LableAnim(currentPrologue);
			yield return new WaitForSeconds(6);
			break;
		case en_prologue.applouse2:
			prologueUI.FadeInOutCutScene(currentPrologue);
			yield return new WaitForSeconds(4);
			break;
		case en_prologue.but3:
			prologueUI.LableAnim(currentPrologue);
			yield return new WaitForSeconds(4);
			break;
		case en_prologue.sample4:
			prologueUI.FadeInOutCutScene(currentPrologue);
			yield return new WaitForSeconds(2);
			prologueUI.MoveInMiniCutScene();
			yield return new WaitForSeconds(6);
			prologueUI.LableAnim(currentPrologue);
			yield return new WaitForSeconds(5);
			break;
		case en_prologue.zombieFlood5:
			prologueUI.FadeInOutCutScene(currentPrologue);
			prologueUI.ShakeZombies();
			yield return new WaitForSeconds(8);
			break;
		case en_prologue.drNamAlone6:
			prologueUI.FadeInOutCutScene(currentPrologue);
			yield return new WaitForSeconds(5);
			break;
		}

		if((int)prologue < (int)en_prologue.drNamAlone6)
		{
			// Assigns the next scene and passes it in one step.
			StartCoroutine("StartPrologue",prologue=prologue+1);
		}
		else
		{
			EndPrologue();
		}
	}

	void EndPrologue ()
	{
		Singleton<SoundManager>.GetInstance.PlayBGM(en_effectSound.bgm_destroide);

		EncryptedPlayerPrefs.SetInt(PROLOGUE_CLEAR_KEY, CLEAR_PROLOGUE);


		// Needs an active object named IntroUI with an Intro component.
		GameObject.Find("IntroUI").GetComponent<Intro>().tweenAlphaLoad.PlayForward();
	}

	public bool isClearPrologue()
	{
		// False when the stored flag is 0 or when ConfigGame.clearPrologue is set, so that setting
		// makes EndLogoAnim start the prologue again.
		if(EncryptedPlayerPrefs.GetInt(PROLOGUE_CLEAR_KEY) == NOT_CLEAR_PROLOGUE || ConfigGame.clearPrologue )
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public void OnClickSkipButton()
	{
		prologueUI.HideAllUI();
		StopCoroutine("StartPrologue");

		// A skip advances one scene, for example from but3 to sample4; only on the last scene does
		// it end the prologue.
		if(currentPrologue != en_prologue.drNamAlone6)
		{
			StartCoroutine("StartPrologue",currentPrologue=currentPrologue+1);
		}
		else
		{
			EndPrologue();
		}
	}
}
