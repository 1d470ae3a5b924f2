/*
 * Time-sleep skill. For a level-based duration it slows every stage zombie that is not dead,
 * reapplying the slow once per second so zombies that appear mid-skill are caught. At the end it
 * swaps the on-effect for the off-effect, lifts the slow and enters a 300 s cooldown, which the
 * Lotion household count may skip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_Sleep : Skill
{
	Coroutine skillCoroutine;
	public Skill_Sleep()
	{

	}

	protected override void Awake ()
	{
		//----- Base Skill : cool,duration,needMana,name

		skillType = en_skill.t_TimeSleep;	
		durationTime = 0;
		coolTime = 300f;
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
	public override void CalculationSkill ()
	{
		// The duration is 5 + level + 3 - 2*0.9^level seconds: level 1 gives 7.2 and level 0 gives
		// 6. The next-level value is exactly one second more because its power term keeps the
		// current level.
		timeSleep_time = 5 + level + (3f - 2f * Mathf.Pow (0.9f, level));
		next_timeSleep_time = 5 + level + 1 + (3f - 2f * Mathf.Pow (0.9f, level));
	}

	public override IEnumerator Use (Vector3 targetPos,GameObject effectONobj,GameObject effectOFFobj)
	{
		skillEndTime = (long)(Time.time + timeSleep_time);
		// Cooldown end in DateTime ticks (10,000,000 per second), covering duration plus cooldown:
		// 7.2 s + 300 s adds 3,072,000,000 ticks.
		skillCoolEndTime = System.DateTime.Now.Ticks + (long)(timeSleep_time *1000 * 10000) + (long)(coolTime *1000 * 10000);
		Singleton<SkillMana>.GetInstance.UseMana (needMana);

		Singleton<EffectPool>.GetInstance.timeSleepOn.gameObject.SetActive (true);
		skillCoroutine = StartCoroutine (AllZombieSlow ());

		Singleton<SoundManager>.GetInstance.PlaySFX (en_effectSound.skill_timeSleepStart);

		yield return StartCoroutine (DurationTimer ());
		Singleton<EffectPool>.GetInstance.timeSleepOn.gameObject.SetActive (false);
		// The off-effect object is switched off and back on, so it is freshly enabled on each use.
		Singleton<EffectPool>.GetInstance.timeSleepOff.gameObject.SetActive (false);
		Singleton<EffectPool>.GetInstance.timeSleepOff.gameObject.SetActive (true);

		Singleton<SoundManager>.GetInstance.PlaySFX (en_effectSound.skill_timeSleepEnd);

		EndSkill ();
		if (Singleton<Player>.GetInstance.zwCount.ContainsKey (en_zwHousehold.Lotion.ToString ())) {
			int count = Singleton<Player>.GetInstance.zwCount [en_zwHousehold.Lotion.ToString ()];
			// Percent chance to skip the cooldown: 3 Lotions give 30; with no Lotion the cooldown
			// always runs.
			float prob = (count * 5) + 15;
			if (count != 0 && Random.Range (0, 100f) < prob)
				status = en_status.wait;
			else
				yield return StartCoroutine (CoolTimer ());
		} else {
			yield return StartCoroutine (CoolTimer ());
		}
	}
	IEnumerator AllZombieSlow ()
	{
		WaitForSeconds waitSec = new WaitForSeconds (1);

		while (true) {
			List<Zombie> zombieList = ZombieController.GetInstance.ListStageZombiesCompo;
			for (int i = 0; i < zombieList.Count; i++) {
				if (zombieList [i].zombieState != en_zombieAnimation.die)
					zombieList [i].SlowZombie ();
			}
			yield return waitSec;
		}
	}

	public void EndSkill ()
	{
		if (skillCoroutine != null)
			StopCoroutine (skillCoroutine);
		for (int i = 0; i < ZombieController.GetInstance.ListStageZombiesCompo.Count; i++) {
			if (ZombieController.GetInstance.ListStageZombiesCompo [i].isZombieSlow)
				ZombieController.GetInstance.ListStageZombiesCompo [i].EndSlowZombie ();
		}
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
