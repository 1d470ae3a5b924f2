/*
 * Auto-slash skill. For 15 s it makes Finger slash automatically at a level-based rate, and it
 * cancels that when the duration ends or the skill is stopped. It then enters a 480 s cooldown,
 * which the Lotion count may skip with the same 15 + 5-per-Lotion percent chance as the time-sleep
 * skill.
 */
using UnityEngine;
using System.Collections;

public class Skill_XSlash : Skill
{
	public Skill_XSlash ()
	{

	}

	protected override void Awake ()
	{
		//----- Base Skill : cool,duration,needMana,name

		skillType = en_skill.t_xSlash;	
		durationTime = 15f; 
		durationTimeBase = durationTime;
		coolTime = 480f;
		coolTimeBase = coolTime;
		needMana = 0f;

		base.Awake ();
		CalculationSkill ();
	}
	public override void InitSkill ()
	{
		base.InitSkill ();
		EndSkill ();
		Cancel ();
	}

	public override void LevelUP (int levelUp)
	{
		base.LevelUP (levelUp);
		CalculationSkill ();
	}

	public override IEnumerator Use (Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
	{
		skillEndTime = (long)(Time.time + durationTime);
		// Duration plus cooldown is 495 s, which is 4,950,000,000 ticks past now.
		skillCoolEndTime = System.DateTime.Now.Ticks + (long)(durationTime *1000 * 10000) + (long)(coolTime *1000 * 10000);
		Singleton<SkillMana>.GetInstance.UseMana (needMana);

		StartCoroutine (Singleton<Finger>.GetInstance.AutoSlash(this.xSlash_countPerSecond));
		yield return StartCoroutine (DurationTimer ());
		EndSkill ();

		if (Singleton<Player>.GetInstance.zwCount.ContainsKey (en_zwHousehold.Lotion.ToString ())) {
			int count = Singleton<Player>.GetInstance.zwCount [en_zwHousehold.Lotion.ToString ()];
			float prob = (count * 5) + 15;
			if (count != 0 && Random.Range (0, 100f) < prob)
				status = en_status.wait;
			else
				yield return StartCoroutine (CoolTimer ());
		} else {
			yield return StartCoroutine (CoolTimer ());
		}
	}

	public override void CalculationSkill ()
	{
		// Slashes per second start at 7 and rise 3 per level: level 2 gives 13.
		xSlash_countPerSecond = (3 * level) + 7;
		next_xSlash_countPerSecond = 3 * (level + 1) + 7;
	}
	public void EndSkill ()
	{
		Singleton<Finger>.GetInstance.CancelXslash();
	}
	public override void Cancel ()
	{
		EndSkill ();
		base.Cancel ();
	}
	public override void StopSkill ()
	{
		EndSkill ();
		base.StopSkill ();
	}
}
