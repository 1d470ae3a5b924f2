/*
 * Shows the upgrade row for one skill, paid in skill points and built on UpgradeItemController.
 * Awake sets the cost rules and the first cost. OnEnable and each click call UpdateUI, which
 * re-reads the skill's level and recalculates its stats. UpdateUI then picks current and next
 * value strings for this skill and writes the stats line. The mana line is appended to that same
 * label afterwards.
 */
using UnityEngine;
using System.Text;

public class SkillUpgrade : UpgradeItemController {
	public en_skill					skill;				// 영웅이 배우는 스킬 종류. 
	public en_skillType				skillType;
	public GameObject				sp_icon_gray;
	public GameObject				sp_background_gray;
	private StringBuilder			manaStr;
	string current		= string.Empty;
	string next			= string.Empty;
	string currentMana	= string.Empty;
	string nextMana		= string.Empty;

	protected override void Awake () {
		base.Awake ();
		// Caps the cost. Levels 0–3 cost level+1, so 1, 2, 3, 4, and level 4 and above cost 5.
		baseCost 			= 5;
		coefficient_gold	= 10;
		payType				= en_wallet.skillPoint;
		// listSkill is indexed by the en_skill value, so its order must match the enum.
		level = Singleton<Player>.GetInstance.listSkill[(int)skill].level;
		if (level+1 < 5) {
			cost = level + 1;
		} else {
			cost = baseCost;
		}
		lb_button_cost.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(cost);
	}
	
	protected override void OnEnable () {
		base.OnEnable ();
		UpdateUI();
		
	}
	
	public override void OnClickButtonEvent(int levelUp){
		// The base call runs first. Then the player's skill rises by levelUp and the row is
		// redrawn from the new level.
		base.OnClickButtonEvent(levelUp);
		// 스킬 레벨 업 시작-----------------------------------------------------
		_player.SkillLevelUP(skill, levelUp);
		UpdateUI ();
		// 이후처리.. 
		Singleton<Player>.GetInstance.listSkill[(int)skill].skillTrigger.UpdateCoolTimeUI();
	}
	
	private void UpdateUI () {
		// 레벨 다시 가져오고
		level = Singleton<Player>.GetInstance.listSkill[(int)skill].level;
		// 가격 함수 먼저 설정하고.
		Singleton<Player>.GetInstance.listSkill[(int)skill].CalculationSkill();
		// Same cost rule as Awake, recomputed because the level may have changed.
		if (level+1 < 5) {
			cost = level + 1;
		} else {
			cost = baseCost;
		}
		lb_button_cost.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(cost);
		// Level 0 means locked, so the row shows "unlock" and grey overlays. The UILocalize key is
		// set too, so a language change relabels with the right key.
		if (level <= 0) {
			lb_level.text = string.Empty;
			lb_button_title.GetComponent<UILocalize>().key = "unlock";
			lb_button_title.text = Localization.Get("unlock");
			sp_icon_gray.SetActive(true);
			sp_background_gray.SetActive(true);
		} else {
			lb_level.text = "Lv." + level;
			lb_button_title.GetComponent<UILocalize>().key = "upgrade";
			lb_button_title.text = Localization.Get("upgrade");
			sp_icon_gray.SetActive(false);
			sp_background_gray.SetActive(false);
		}
		
		// 값 다시 받아오기. 
		switch(skill){
		case en_skill.d_Fire :
			current = _player.listSkill[(int)skill].itemFire_area + "m";
			next 	= _player.listSkill[(int)skill].next_itemFire_area + "m";
			break;
		case en_skill.d_Ice :
			current = _player.listSkill[(int)skill].itemIceDuration + "s";
			next 	= _player.listSkill[(int)skill].next_itemIceDuration + "s";
			break;
		case en_skill.d_Mine :
			current = _player.listSkill[(int)skill].itemMine_area + "m";
			next 	= _player.listSkill[(int)skill].next_itemMine_area + "m";
			break;
		case en_skill.d_Gas :
			current = Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].itemGas_damageRatioPerSecond) + "%";
			next 	= Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].next_itemGas_damageRatioPerSecond) + "%";
			break;
		case en_skill.d_Blackhole :
			current = _player.listSkill[(int)skill].itemBlackholeDuration + "s";
			next 	= _player.listSkill[(int)skill].next_itemBlackholeDuration + "s";
			break;
		case en_skill.t_xSlash :
			current = Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].xSlash_countPerSecond);
			next 	= Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].next_xSlash_countPerSecond);
			break;
		case en_skill.t_JackpotTime :
			current = Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].jackPotTime_gold) + "g";
			next 	= Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].next_jackPotTime_gold) + "g";
			break;
		case en_skill.t_Shield :
			// "{0:#0.0}" keeps one decimal and at least one integer digit, so 2.34 becomes "2.3".
			current = string.Format("{0:#0.0}", _player.listSkill[(int)skill].shield_duration) + "s";
			next 	= string.Format("{0:#0.0}", _player.listSkill[(int)skill].next_shield_duration) + "s";
			break;
		case en_skill.t_Heads :
			// The ratio is shown as a whole percent, so 0.35 becomes "35%".
			current = string.Format("{0:#0}", _player.listSkill[(int)skill].heads_probability * 100) + "%";
			next 	= string.Format("{0:#0}", _player.listSkill[(int)skill].next_heads_probability * 100) + "%";
			break;
		case en_skill.t_AirStrike :
			current = Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].airStrike_damageRatio * 100) + "%";
			next 	= Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].next_airStrike_damageRatio * 100) + "%";
			break;
		case en_skill.t_PartyTime :
			current = string.Format("{0:#0.0}", _player.listSkill[(int)skill].partyTime_duration) + "s";
			next 	= string.Format("{0:#0.0}", _player.listSkill[(int)skill].next_partyTime_duration) + "s";
			break;
		case en_skill.t_Shockwave :
			current = _player.listSkill[(int)skill].shockWave_distance + "m";
			next 	= _player.listSkill[(int)skill].next_shockWave_distance + "m";
			break;
		case en_skill.t_TimeSleep :
			current = string.Format("{0:#0.0}", _player.listSkill[(int)skill].timeSleep_time) + "s";
			next 	= string.Format("{0:#0.0}", _player.listSkill[(int)skill].next_timeSleep_time) + "s";
			break;
		case en_skill.t_dwarf :
			current = Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].mini_hpRatio * 100) + "%";
			next 	= Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.listSkill[(int)skill].next_mini_hpRatio * 100) + "%";
			break;
		case en_skill.t_blizzard:
			current = string.Format("{0:#0.0}", _player.listSkill[(int)skill].blizzard_duration) + "s";
			next 	= string.Format("{0:#0.0}", _player.listSkill[(int)skill].next_blizzard_duration) + "s";
			break;
		default :
			current = "error";
			next 	= "error";
			break;
		} 
		
		currentMana	= _player.listSkill[(int)skill].needMana + "MP" ;
		nextMana 	= _player.listSkill[(int)skill].next_needMana + "MP";
		// Order matters, because UpdateManaLabel appends to the text UpdateStatsLabel just wrote.
		UpdateStatsLabel(current, next);
		UpdateManaLabel (currentMana, nextMana);
	}
	
	/// <summary>
	/// Locked skills show only the next value. Unlocked ones show "current ▶ next" with next in
	/// green, such as "2.0s ▶ [00FF00]2.5s[-]".
	/// </summary>
	protected override void UpdateStatsLabel(string current, string next){
		if (strState == null){
			strState = new StringBuilder();
		}
		strState.Length = 0;
		if (level <= 0) {
			strState.Append(next);
		} else {
			strState.Append(current);
		}
		if (level > 0) {
			strState.Append(" ▶ [00FF00]");
			strState.Append(next);
			strState.Append("[-]");
		}
		lb_state.text = strState.ToString();
	}
	
	private void UpdateManaLabel(string current, string next){
		if (manaStr == null) {
			manaStr = new StringBuilder();
		}
		manaStr.Length = 0;
		// Starts from the stats text so both values share lb_state, with four spaces between them.
		manaStr.Append(lb_state.text);
		manaStr.Append("    ");
		// Touch skills show only the current mana cost, with no arrow to the next one.
		if (skillType == en_skillType.touchSkill) {
			manaStr.Append(current);
		} else {
			if (level <= 0) {
				manaStr.Append(next);
			} else {
				manaStr.Append(current);
			}
			if (level > 0) {
				manaStr.Append(" ▶ [00FF00]");
				manaStr.Append(next);
				manaStr.Append("[-]");
			}
		}
		lb_state.text = manaStr.ToString();
	}
}
