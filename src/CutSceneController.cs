/*
 * Coroutines that drive the day-change cut scene. ChangeStageAndDay shows the day dialog and fades
 * the blind in, except on day 1. It then types "DAY-" and the day number one character at a time,
 * each with a typewriter sound, and types the localized story with a blinking cursor.
 * OnClickDisplay sets a flag that cuts the story typing short. ChangeStageAndDay_End clears both
 * labels, shows the stage dialog with the current map name, closes the day dialog, hides the top
 * UI for two seconds and then closes the stage dialog. DialogManager.TimeTravelFlow runs these two
 * coroutines in order, with the stage-ready coroutines between them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

public class CutSceneController : MonoBehaviour {

	public GameObject topUI;

	public GameObject dialog_stageCut;
	public GameObject dialog_dayCut;
	public GameObject blackBG;

	public UISprite sprite_blind;
	
	public UILabel label_day;	
	
	public GameObject sprite_cursor;

	public UILabel label_story;
	public UILabel label_map;

	/// <summary>
	/// Both typing phases share this builder and empty it by setting Length to 0, so one buffer
	/// serves every frame of the effect.
	/// </summary>
	private System.Text.StringBuilder _dayString;	//불필요한 할당을 막기위한 스트링으로 type치는 효과를 위해서 수시로 변경되므로 캐싱으로 사용

	DialogManager _dialogManager;

	SoundManager _sound;

	/// <summary>
	/// Cleared at the start of each run and set only by OnClickDisplay. It is checked once per
	/// story character.
	/// </summary>
	private bool _isPassMovie;

	void Awake() {
		_sound = Singleton<SoundManager>.GetInstance;
		_dayString = new System.Text.StringBuilder();
		_dialogManager = Singleton<DialogManager>.GetInstance;

		_isPassMovie = false;
	}

	public IEnumerator ChangeStageAndDay(){
		_isPassMovie = false;

		Singleton<BottomUIController>.GetInstance.ResetTab();

		yield return new WaitForSeconds(0.1f);
		// One cached wait object is reused for every keystroke of the DAY line, at 0.1 s per
		// character.
		WaitForSeconds typeDelay = new WaitForSeconds(0.1f);

		label_day.text = string.Empty;

		_dialogManager.ShowDialog(dialog_dayCut);

		// On day 1 the blind is made fully opaque at once instead of tweened, and the coroutine
		// waits only one frame.
		if ( Singleton<StageController>.GetInstance.currentDay != 1 ){
			TweenAlpha blindAlpha = sprite_blind.GetComponent<TweenAlpha>();
			blindAlpha.ResetToBeginning();
			blindAlpha.PlayForward();
			// Waits for the whole tween plus a 0.2 s margin before the black background is
			// removed.
			yield return new WaitForSeconds(blindAlpha.duration + 0.2f);
		} else {
			sprite_blind.alpha = 1;
			yield return null; // 맵변경 되어있도록 기다리기
		}
		blackBG.SetActive(false);
		sprite_cursor.SetActive(true);

		////////////////////////////////////////////////1. 타자기효과////////////////////////////////////////////////
		_dayString.Length = 0;
		_dayString.Append("D");
		_sound.PlaySFX(en_effectSound.typewriter);
		label_day.text = _dayString.ToString();
		yield return typeDelay;

		_dayString.Append("A");
		_sound.PlaySFX(en_effectSound.typewriter);
		label_day.text = _dayString.ToString();
		yield return typeDelay;

		_dayString.Append("Y");
		_sound.PlaySFX(en_effectSound.typewriter);
		label_day.text = _dayString.ToString();
		yield return typeDelay;

		_dayString.Append("-");
		_sound.PlaySFX(en_effectSound.typewriter);
		label_day.text = _dayString.ToString();
		yield return typeDelay;

		// Each digit of the day is typed separately. For day 12 the label reads "DAY-1" and then
		// "DAY-12": six keystrokes and 0.6 s in total.
		char[] dayDigits = Singleton<StageController>.GetInstance.currentDay.ToString().ToCharArray();
		for(int i = 0; i < dayDigits.Length; i++){
			_dayString.Append(dayDigits[i]);
			_sound.PlaySFX(en_effectSound.typewriter);
			label_day.text = _dayString.ToString();
			yield return typeDelay;
		}
		yield return new WaitForSeconds(1f);

		////////////////////////////////////////////////2. 한글자씩 타자기 효과////////////////////////////////////////////////
		sprite_cursor.SetActive(false);
		_dayString.Length = 0;
		// The key is built from the day number, so day 3 reads "mainStory3".
		string story = Localization.Get( "mainStory" + Singleton<StageController>.GetInstance.currentDay );

		string typedText = string.Empty;
		for(int i = 0; i < story.Length; i++){
			// The mana bubble is hidden again on every character, before the skip check.
			Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(false);

			// A skip leaves only this typing loop. The blink loop below still runs with the whole
			// story, so the full text appears at once.
			if(_isPassMovie) {
				break;
			}

			// The visible prefix is rebuilt from the start for every character, so typedText always
			// holds the text without the cursor.
			_dayString.Length = 0;
			for(int s = 0; s <= i; s++){
				_dayString.Append(story[s]);
			}

			typedText = _dayString.ToString();

			// The cursor switches between a plain underscore and one wrapped in NGUI color tags on
			// even and odd indexes, which makes it blink as the text grows.
			if(i % 2 == 0) {
				_dayString.Append("_");
			} else {
				_dayString.Append("[000000]_[-]");
			}
			
			_sound.PlaySFX(en_effectSound.typewriter);
			label_story.text = _dayString.ToString();

			// Punctuation pauses for four 0.1 s cursor blinks (0.4 s), while other characters take
			// 0.05 s. For "Hi." that is 0.05, then 0.05, then 0.4.
			if( story[i].Equals('!') || story[i].Equals('.') || story[i].Equals(',') || story[i].Equals('?')){
				for(int j = 0; j < 4; j++){
					_dayString.Length = 0;
					_dayString.Append(typedText);

					if(j % 2 == 0) {
						_dayString.Append("_");
					} else {
						_dayString.Append("[000000]_[-]");
					}

					label_story.text = _dayString.ToString();
					yield return new WaitForSeconds(0.1f);
				}
			}else{
				yield return new WaitForSeconds(0.05f);
			}

		}

		//커서깜박이는 효과
		for(int i = 0; i < 10; i++){
			_dayString.Length = 0;
			_dayString.Append(story);

			if(i % 2 == 0) {
				_dayString.Append("_");
			} else {
				_dayString.Append("[000000]_[-]");
			}
			
			label_story.text = _dayString.ToString();
			yield return new WaitForSeconds(0.2f);
		}
	}

	public IEnumerator ChangeStageAndDay_End(){
		label_day.text = string.Empty;
		label_story.text = string.Empty;

		// The map label takes its localization key from the current background name with a "Map"
		// prefix.
		label_map.GetComponent<UILocalize>().key = "Map" + Singleton<BackgroundManager>.GetInstance.currentBgName;

		topUI.SetActive( false );

		_dialogManager.ShowDialog(dialog_stageCut);

		// The stage dialog gets one frame before the day dialog is closed underneath it.
		yield return null;

		_dialogManager.DisableDialog(dialog_dayCut);
		// DisableDialog shows the mana bubble again, so it is hidden right after that call.
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(false);
		yield return new WaitForSeconds(2f);

		topUI.SetActive( true );

		yield return new WaitForSeconds(1f);
		_dialogManager.DisableDialog(dialog_stageCut);
	}

	/// <summary>
	/// Affects only the story typing. The DAY line and the final cursor blink ignore it.
	/// </summary>
	public void OnClickDisplay() {
		_isPassMovie = true;
	}
}
