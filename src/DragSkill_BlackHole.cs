/*
 * A dragged black-hole skill that pulls zombies near a target point for a level-scaled time, then
 * starts its cooldown. Awake and LevelUP recompute duration and mana from level. Use runs the
 * pulling coroutine alongside the duration timer, then decides on the cooldown.
 */
using System;
using System.Collections;
using UnityEngine;

public class DragSkill_BlackHole : Skill
{
	protected override void Awake()
	{
		skillType = en_skill.d_Blackhole;
		durationTime = 0f;
		coolTime = 60f;
		coolTimeBase = coolTime;
		needMana = 20f;
		
		base.Awake();
		
		CalculationSkill();
		CalculationMana();
	}
		
	public override void InitSkill()
	{
		base.InitSkill();
		
		EndSkill();
		Cancel();
	}

	public override void LevelUP(int levelUp)
	{
		base.LevelUP(levelUp);
		
		CalculationSkill();
		CalculationMana();
	}
	
	public override void CalculationMana() { // 필요 마나량 계산
		// Mana grows by 5 per level: level 1 needs 50, and next_needMana shows 55.
		needMana = 50 + 5 * (level - 1);
		next_needMana = 50 + 5 * (level);
	}

	public override void CalculationSkill() { // 스킬 지속시간, 파괴력 등 계산
		// Rounded to 0.1 s: level 1 gives 10 + 1.2 = 11.2 s; next value is 11 + 1.38 = 12.4 s.
		itemBlackholeDuration = (float)Math.Round(10 * (2 - 1 * Mathf.Pow(0.9f, level - 1)) + (3 - 2 * Mathf.Pow(0.9f, level)),1);
		next_itemBlackholeDuration = (float)Math.Round(10 * (2 - 1 * Mathf.Pow(0.9f, level)) + (3 - 2 * Mathf.Pow(0.9f, level + 1)),1);
	}
	
	public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
	{
		// End time is truncated to whole seconds of Time.time, while the cooldown end uses
		// wall-clock ticks at 10,000,000 per second: 11.2 s plus 60 s gives about 712,000,000
		// ticks from now.
		skillEndTime = (long)(Time.time + itemBlackholeDuration);
		skillCoolEndTime = System.DateTime.Now.Ticks + (long)(itemBlackholeDuration*1000*10000) + (long)(coolTime*1000*10000);
		// Not awaited, so the pulling runs alongside DurationTimer.
		StartCoroutine(StartBlackHole(targetPos));
		
		yield return StartCoroutine(DurationTimer());

		effectONobj.SetActive(false);
		effectOFFobj.SetActive(true);

		EndSkill();
					
		if (Player.GetInstance.zwCount.ContainsKey(en_zwHousehold.Lotion.ToString())) {
			int count = Player.GetInstance.zwCount[en_zwHousehold.Lotion.ToString()];
						
			// Each Lotion adds 5 percent to a 15 percent base: two Lotions give 25, and a roll
			// below that skips the cooldown and sets the skill to wait.
			float prob = count * 5.0f + 15.0f;
						
			if (count != 0 && UnityEngine.Random.Range(0.0f, 100.0f) < prob){
				status = en_status.wait;
			} else {
				yield return StartCoroutine(CoolTimer());
			}
		} else {
			yield return StartCoroutine(CoolTimer());
		}
	}

	private IEnumerator StartBlackHole(Vector3 targetPos)
	{
		SoundManager.GetInstance.PlaySFX(en_effectSound.skill_balckhole);

		float startTime = Time.time;
		// Every half second, active colliders tagged zombie within radius 1 of the target are
		// passed to FallInBlackhole.
		while(Time.time < startTime + itemBlackholeDuration){
			Collider[] hitColliders = Physics.OverlapSphere(targetPos, 1f);
 		
 			for (int i = 0; i<hitColliders.Length; i++){
 				if ( hitColliders[i].CompareTag("zombie") && hitColliders[i].gameObject.activeInHierarchy){
 					hitColliders[i].GetComponent<Zombie>().FallInBlackhole(targetPos);
				}
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public void EndSkill(){
		
	}
	
	public override void Cancel()
	{
		EndSkill();
		base.Cancel();
	}
	
	public override void StopSkill()
	{
		EndSkill();
		base.StopSkill();
	}
}
