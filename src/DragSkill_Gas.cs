/*
 * Drives the gas drop skill: a 10-second cloud at the drop point damages and slows zombies within
 * radius 1 once per second, then a 30-second cooldown runs unless a Lotion roll skips it. Use
 * starts DealDamage, waits on DurationTimer, turns the end effect on and hides the hit effect 0.8
 * s later. DealDamage runs on its own clock; after its last tick it lifts slowing from every
 * slowed stage zombie.
 */
using UnityEngine;
using System.Collections;
using BigNumbers;

public class DragSkill_Gas : Skill
{

	protected override void Awake()
	{
		skillType = en_skill.d_Gas;
		durationTime = 10.0f;
		durationTimeBase = durationTime;
		coolTime = 30f;
		coolTimeBase = coolTime;
		needMana = 10f;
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
	public override void CalculationMana()
	{
		// Uses the same scale as the fire skill: 30 at level 1, plus 5 per level after that.
		needMana = 30 + 5 * (level - 1);
		next_needMana = 30 + 5 * (level);
	}
	public override void CalculationSkill()
	{
		// The damage ratio grows from 2.5 toward 7.5: level 1 gives 2.5*(3-2)=2.5, and level 2
		// gives 2.5*1.2=3.0.
		itemGas_damageRatioPerSecond = 2.5f * (3 - 2 * Mathf.Pow(0.9f, level - 1));
		next_itemGas_damageRatioPerSecond = 2.5f * (3 - 2 * Mathf.Pow(0.9f, level));
	}
	public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
	{

		skillEndTime = (long)(Time.time + durationTime);
		// 10 s of duration plus 30 s of cooldown comes to 400,000,000 ticks of 100 ns.
		skillCoolEndTime = System.DateTime.Now.Ticks + (long)(durationTime * 1000f * 10000) + (long)(coolTime * 1000f * 10000f);
		StartCoroutine(DealDamage(targetPos));

		yield return StartCoroutine(DurationTimer());
		effectOFFobj.SetActive(true);
		StartCoroutine(HideEffect(effectONobj));
		EndSkill();
		
		if (Player.GetInstance.zwCount.ContainsKey(en_zwHousehold.Lotion.ToString())) {
			int count = Player.GetInstance.zwCount[en_zwHousehold.Lotion.ToString()];
			float prob = count * 5f + 15f;
			if (count != 0 && Random.Range(0f, 100f) < prob)
			{
				status = en_status.wait;
			}
			else
			{
				yield return StartCoroutine(CoolTimer());
			}
		}
		else
		{
			yield return StartCoroutine(CoolTimer());
		}
	}
	IEnumerator DealDamage(Vector3 targetPos)
	{
		SoundManager.GetInstance.PlaySFX(en_effectSound.skill_gasBoom);
		for (int i = 0; i < durationTime; i++)
		{
			Collider[] hitColliders = Physics.OverlapSphere(targetPos, 1f);
			for (int j = 0; j < hitColliders.Length; j++)
			{
				if (hitColliders[j] != null && hitColliders[j].CompareTag("zombie") && hitColliders[j].gameObject.activeInHierarchy)
				{
					Zombie targetZombie = hitColliders[j].GetComponent<Zombie>();
					// Multiplied by 0.01, the ratio becomes a share of healthPoint: a ratio of 2.5
					// takes 2.5% per tick, or 0.25% for bosses.
					BigNumber damage = targetZombie.healthPoint * (itemGas_damageRatioPerSecond*(targetZombie.isBoss? 0.001f : 0.01f));
                    targetZombie.UnderAttackZombie(null, damage, en_shotType.nomalShot);
					// Slowing is reapplied on each tick to whatever is in range; nothing lifts it
					// until the loop below.
					targetZombie.SlowZombie();
				}
			}
			yield return new WaitForSeconds(1f);
		}
		// Once all ticks are done, lifts slowing from every stage zombie flagged as slow,
		// including any that left the cloud early.
		for (int i = 0; i < ZombieController.GetInstance.ListStageZombiesCompo.Count; i++) {
			if (ZombieController.GetInstance.ListStageZombiesCompo[i].isZombieSlow) {
				ZombieController.GetInstance.ListStageZombiesCompo[i].EndSlowZombie();
			}
		}
	}

	public void EndSkill()
	{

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
	IEnumerator HideEffect(GameObject effect)
	{
		yield return new WaitForSeconds(.8f);
		effect.SetActive(false);
	}
}
