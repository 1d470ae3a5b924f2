/*
 * Runs the intro logo fade, then either the prologue or the load screen. Start wires the fade's
 * finish to EndFadeInTween, which reverses the fade and rewires the finish to EndLogoAnim.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	public TweenAlpha fadeInTweener;
	EventDelegate delEndfade;
	EventDelegate delGotoBattle;

	public TweenAlpha tweenAlphaLoad;

	void Start()
	{
		LocalNotification.CancelNotification(1);
		// The saved language, or the system's when none is saved yet.
		if(PlayerPrefs.HasKey("LanguageSelection"))
			SettingsManager.SetLanguage(PlayerPrefs.GetString("LanguageSelection"));
		else
			SettingsManager.SetSystemLanguage();

		delEndfade = new EventDelegate(EndFadeInTween);
		delGotoBattle = new EventDelegate(EndLogoAnim);
		fadeInTweener.AddOnFinished(delEndfade);
	}

	public void EndFadeInTween()
	{
		fadeInTweener.PlayReverse();
		// Swapping the callback keeps the reverse's finish from calling EndFadeInTween again.
		fadeInTweener.RemoveOnFinished(delEndfade);
		fadeInTweener.SetOnFinished(delGotoBattle);
	}

	public void EndLogoAnim()
	{
		if(Singleton<PrologueController>.GetInstance.isClearPrologue())
		{
			// Saved sound settings are applied here only when the prologue is already cleared; a
			// stored "Off" mutes.
			Singleton<SoundManager>.GetInstance.SetMuteBGM(EncryptedPlayerPrefs.GetString("musicOnOff").Equals("Off"));
			Singleton<SoundManager>.GetInstance.SetMuteSFX(EncryptedPlayerPrefs.GetString("sfxOnOff").Equals("Off"));

			tweenAlphaLoad.PlayForward();
		}
		else
		{
			Singleton<PrologueController>.GetInstance.StartFirstPrologue();
		}
	}
	
	public void GoToBattleScene()
	{
		Application.LoadLevel("Battle_GAME");
		// Battle_UI is added to Battle_GAME rather than replacing it.
		Application.LoadLevelAdditive("Battle_UI");
	}
}
