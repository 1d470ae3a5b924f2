/*
 * Plays the one-time bonus stage tutorial. BonusTutorialProcess walks a tutorial zombie to z −12.5
 * over three seconds, then hides the normal buttons and shows a finger hint and a tutorial button.
 * Pressing that button through Buttons fires the gunner, plays effects, judges a grade and records
 * completion in encrypted prefs. It then lets the zombie die and sink before regular summoning
 * starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BonusTutorialManager : MonoBehaviour {

	readonly int NOT_CLEAR_TUTORIAL = 0;

	public GameObject tutorialZombie;
	public BonusGunner doctordan;
	public UISprite tutoFinger;
	public Buttons buttons;

	readonly int CLEAR_TUTORIAL = 1;
	readonly string TUTORIAL_CLEAR_KEY = "bonusStageTutoSkip";
	
	public bool TutorialSkip()
	{
		// Skipping happens only when the stored flag is no longer zero and
		// ConfigGame.clearTutorial is false; in every other case the tutorial plays.
		if(EncryptedPlayerPrefs.GetInt(TUTORIAL_CLEAR_KEY) == NOT_CLEAR_TUTORIAL || ConfigGame.clearTutorial)
		{
			return false;
		}
		
		return true;
	}
	
	public IEnumerator BonusTutorialProcess()
	{
		tutorialZombie.SetActive(true);
		// The walk ends at the same z as the grade controller's perfect line.
		iTween.MoveTo(tutorialZombie, iTween.Hash("z", -12.5f, "time", 3, "islocal", true,
			"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(3f);
	
		tutoFinger.gameObject.SetActive(true);
		buttons.SetEnableButton(false);
		buttons.tutoButton.SetActive(true);
	}
	
	public IEnumerator OnClickTutoButton()
	{
		StartCoroutine(doctordan.FireEffect(tutorialZombie.transform.position));
	
		doctordan.AnimationGunner(StaticSet.en_gunnerStatus.attack);
		Singleton<EffectPool>.GetInstance.ShowResurectionEff(Vector3.forward*2.7f);
		Singleton<EffectPool>.GetInstance.ShowGoldBlood(tutorialZombie.transform.position);
		Singleton<EffectPool>.GetInstance.ShowGroundGoldBlood(tutorialZombie.transform.position);
		Singleton<EffectPool>.GetInstance.ShowCoinEff(tutorialZombie.transform.position);
	
		// Passing −12.5 gives a distance of zero, so the tutorial hit is always graded Perfact.
		Singleton<GradeLabelController>.GetInstance.JudgeGrade(-12.5f);
	
		tutoFinger.gameObject.SetActive(false);
		buttons.SetEnableButton(true);
		buttons.tutoButton.SetActive(false);
		// The clear flag is saved before the death animation and its waits begin.
		ClearTutorial();
	
		tutorialZombie.GetComponent<Animation>().Play("die");
		yield return new WaitForSeconds(1.5f);
		// Moving at 0.05 units per second for the following one-second wait, the body sinks about
		// 0.05 units before it is hidden.
		iTween.MoveBy(tutorialZombie, iTween.Hash( "y", -1, "speed", 0.05f, "easetype", 
			iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		
		tutorialZombie.SetActive(false);
		
		Singleton<MiniGameManager>.GetInstance.SummonZombie();
	}
	
	void ClearTutorial()
	{
		EncryptedPlayerPrefs.SetInt(TUTORIAL_CLEAR_KEY, CLEAR_TUTORIAL);
	}
}
