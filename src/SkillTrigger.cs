/*
 * Drives one skill button. Awake registers the trigger on the player's Skill entry for its
 * en_skill value and caches that Skill. A per-frame coroutine tints the icon according to whether
 * current mana covers the skill's cost. A click, or an outside call to StartSkill, runs the
 * Skill's Use coroutine when the skill is waiting and unlocked, and DisplayTime then mirrors the
 * run and cool phases on a countdown label and a fill gauge. Holding the button for 0.2 s shows a
 * tooltip with the localized description and, for learned skills, the mana cost.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class SkillTrigger : MonoBehaviour
{
	public en_skill skill;
	public en_skillType skillType;
	public UISprite skillIcon;
	public UISprite sprite_dragIcon;
	public UISprite skillGage_sprite;
	public UILabel label_coolDown;

	Color32 disabled_Color = new Color32 (150, 91, 91, 255);
	Color32 abled_Color = new Color32 (255, 255, 255, 255);



	private BoxCollider _collider;
	private WaitForSeconds _delayInterval;
	protected virtual void Awake ()
	{
		_player = Player.GetInstance;
		// listSkill is indexed by the enum's numeric value, so its order must match en_skill.
		_player.listSkill [(int)this.skill].skillTrigger = this;

		_collider = GetComponent<BoxCollider> ();
		_tooltip = ToolTip.GetInstance;      
		_delayInterval = new WaitForSeconds (0.5f);

		_currentSkill = _player.listSkill [(int)this.skill];
		// A full gauge over a level-0 skill marks it as not learned; StartSkill does nothing while
		// this sprite is active.
		if (_currentSkill.level <= 0) {
			skillGage_sprite.fillAmount = 1f;	
			skillGage_sprite.gameObject.SetActive (true);
		} else
			skillGage_sprite.gameObject.SetActive (false);
	}

	public void OnEnable ()
	{		
		UpdateCoolTimeUI ();
		// Coroutines stop when the object is disabled, so the mana check is started again on each
		// enable.
		StartCoroutine (CanUseSkillCheck ());
	}

	IEnumerator CanUseSkillCheck ()
	{
		while (true) {
			if (SkillMana.GetInstance.GetCurrentMana () < _currentSkill.needMana) {
				skillIcon.color = disabled_Color;
			} else {
				skillIcon.color = abled_Color;
			}
			yield return null;
		}
	}

	public void UpdateCoolTimeUI ()
	{		
		switch (_currentSkill.status) {
		case en_status.wait:
			label_coolDown.gameObject.SetActive (false);

			if (_currentSkill.level <= 0) {
				skillGage_sprite.fillAmount = 1f;	
				skillGage_sprite.gameObject.SetActive (true);
			} else
				skillGage_sprite.gameObject.SetActive (false);

			break;
		case en_status.run:
		case en_status.cool:
			StartCoroutine (DisplayTime ());
			break;
		}
	}

	public void CheckSkillLevel ()
	{
		if (_currentSkill.level <= 0) {
			skillGage_sprite.fillAmount = 1f;	
			skillGage_sprite.gameObject.SetActive (true);
		} else
			skillGage_sprite.gameObject.SetActive (false);
	}

	void OnClick ()
	{
		if(StageController.GetInstance.gameMode == en_mode.TraningMode){
			DialogManager.GetInstance.NotificationMessage (Localization.Get ("canNotUseInTraningMode"));
			return;
		}	
			

		// Only touch skills start from a click, with no target position and no effect objects;
		// other skill types do nothing here.
		if (this.skillType == en_skillType.touchSkill) {
			if (SkillMana.GetInstance.GetCurrentMana () < _currentSkill.needMana) {
				DialogManager.GetInstance.NotificationMessage (Localization.Get ("ManaNotEnough"));
				SoundManager.GetInstance.PlaySFX (en_effectSound.reject);
			} else
				StartSkill (Vector3.zero, null, null);
		}
	}

	public void StartSkill (Vector3 pos, GameObject effectONobj, GameObject effectOFFobj)
	{
		switch (_currentSkill.status) {
		case en_status.wait:
			if (skillGage_sprite.gameObject.activeSelf == false) {
				// Use runs on the Skill component's own coroutine runner, not on this trigger.
				_currentSkill.StartCoroutine (_currentSkill.Use (pos, effectONobj, effectOFFobj));				
				StartCoroutine (DisplayTime ());
				AchievementsManager.GetInstance.AddCount(en_achievememtId.skillUseCount , 1);
			}
			break;
		case en_status.run:
			break;
		case en_status.cool:
			break;
		}
	}

	public IEnumerator DisplayTime ()
	{
		// Waits one frame before the loop, then refreshes every 0.5 s until the skill returns to
		// wait; the gauge shows only during the cool phase, while the label shows through both run
		// and cool.
		skillGage_sprite.fillAmount = 1f;
		if (_currentSkill.status == en_status.cool)
			skillGage_sprite.gameObject.SetActive (true);
		label_coolDown.gameObject.SetActive (true);
		yield return null;
		while (_currentSkill.status != en_status.wait) {
			if (_currentSkill.status == en_status.cool) {
				if (skillGage_sprite.gameObject.activeInHierarchy == false)
					skillGage_sprite.gameObject.SetActive (true);
				skillGage_sprite.fillAmount = _currentSkill.fillAmount;
			}

			label_coolDown.text = _currentSkill._timeString.ToString ();
			yield return _delayInterval;
		}

		skillGage_sprite.gameObject.SetActive (false);		
		label_coolDown.gameObject.SetActive (false);
	}

	//----------------------ToolTip	

	public Skill _currentSkill;
	private ToolTip _tooltip;
	void OnPress (bool isDown)
	{
		if (isDown) {
			isTooltipCancle = false;
			StartCoroutine (ShowTooltipDelay ());
		} else {
			isTooltipCancle = true;
			_tooltip.Hidetooltip ();
		}
	}

	bool isTooltipCancle;
	StringBuilder tooltipSTR = new StringBuilder ();
	IEnumerator ShowTooltipDelay ()
	{
		yield return new WaitForSeconds (0.2f);
		if (!isTooltipCancle) {
			// The tooltip is placed at this button's local position plus its parent's, offset by
			// (55,100).
			Vector3 pos = this.transform.localPosition + this.transform.parent.localPosition + sufficx;

			tooltipSTR.Length = 0;
			// Bracketed hex codes are NGUI color tags closed by [-]; the builder is cleared and
			// reused for each tooltip.
			tooltipSTR.Append ("[339034FF]");
			tooltipSTR.Append (Localization.Get (skill.ToString () + "_desc"));
			tooltipSTR.Append ("[-]");

			if (_player.listSkill [(int)skill].level > 0) {
				tooltipSTR.Append ("\n[149CCFFF](");
				tooltipSTR.Append (_player.listSkill [(int)skill].needMana.ToString ());
				tooltipSTR.Append ("MP)[-]");
			}

			_tooltip.ShowToolTip (pos, tooltipSTR.ToString ());
		}
	}
	private Player _player;

	private Vector3 sufficx = new Vector3 (55f, 100f, 0f);

	private void OnDragStart ()
	{
		// Starting a drag cancels a pending tooltip the same way a release does.
		isTooltipCancle = true;
		_tooltip.Hidetooltip ();
	}
}
