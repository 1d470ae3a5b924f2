/*
 * A singleton holding six skill cooldown gauges. SkillCoolTime tweens a value from 1 to 0 over the
 * cooldown with iTween. Each update goes to the OnUpdateFill method named after the skill enum
 * member, and that method sets the matching sprite's fillAmount.
 */
using UnityEngine;
public class SKillBoardUIContorller : Singleton<SKillBoardUIContorller> {
	
	public enum en_PlaerySkill : int{
		Skill0 = 0,
		Skill1,
		Skill2,
		Skill3,
		Skill4,
		Skill5,
	}

	/// <summary>
	/// Has no initializer, so it defaults to Skill0, value 0.
	/// </summary>
	public en_PlaerySkill skill_0 ;
	public UISprite skill0Gage_sprite;

	public en_PlaerySkill skill_1 = en_PlaerySkill.Skill1;
	public UISprite skill1Gage_sprite;

	public en_PlaerySkill skill_2 = en_PlaerySkill.Skill2;
	public UISprite skill2Gage_sprite;
	
	public en_PlaerySkill skill_3 = en_PlaerySkill.Skill3;
	public UISprite skill3Gage_sprite;
	
	public en_PlaerySkill skill_4 = en_PlaerySkill.Skill4;
	public UISprite skill4Gage_sprite;
	
	public en_PlaerySkill skill_5 = en_PlaerySkill.Skill5;
	public UISprite skill5Gage_sprite;

	public  void OnClickSkill(en_PlaerySkill skillButton){
		switch (skillButton)
		{
		case en_PlaerySkill.Skill0:
			break;
		case en_PlaerySkill.Skill1:
			break;
		case en_PlaerySkill.Skill2:
			break;
		case en_PlaerySkill.Skill3:
			break;
		case en_PlaerySkill.Skill4:
			break;
		case en_PlaerySkill.Skill5:
			break;
		default:
			break;
		}

	}


	public  void SkillCoolTime(en_PlaerySkill skillGage, float coolTme){
		// The handler name is built from the enum name, so Skill2 becomes "OnUpdateFillSkill2".
		// Renaming an enum member or a handler silently breaks the link.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0,"time", coolTme, "onupdate", "OnUpdateFill"+skillGage.ToString(), "onupdateparams", skillGage));
	}

	void OnUpdateFillSkill0(float amount){
		skill0Gage_sprite.fillAmount = amount;
	}
	
	void OnUpdateFillSkill1(float amount){
		skill1Gage_sprite.fillAmount = amount;

	}
	
	void OnUpdateFillSkill2(float amount){
		skill2Gage_sprite.fillAmount = amount;
	}
	
	void OnUpdateFillSkill3(float amount){
		skill3Gage_sprite.fillAmount = amount;
	}
	
	void OnUpdateFillSkill4(float amount){
		skill4Gage_sprite.fillAmount = amount;
	}
	
	void OnUpdateFillSkill5(float amount){
		skill5Gage_sprite.fillAmount = amount;
	}
	
}
