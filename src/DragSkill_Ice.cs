/*
 * Drives the ice drop skill: zombies within radius 1 of the drop point are frozen once for
 * itemIceDuration, and each gets an ice visual from IcePool. Use freezes at once and waits on
 * DurationTimer. It then shows the end effect and breaks every pooled ice. Finally it runs the
 * 30-second cooldown unless a Lotion roll skips it. The freeze length comes from CalculationSkill,
 * not from durationTime, which stays 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DragSkill_Ice : Skill
{
    protected override void Awake()
    {
	    skillType = en_skill.d_Ice;
	    durationTime = 0f;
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
		needMana = 30 + 5 * (level - 1);
		next_needMana = 30 + 5 * (level);
	}

	/// <summary>
	/// Both terms grow as the power of 0.9 shrinks, so the freeze lengthens toward 5*3+3=18 s; the
	/// second term already uses the next level's power.
	/// </summary>
	public override void CalculationSkill()
    {
	    //Duration
        itemIceDuration = (float)System.Math.Round(((5 * (3 - 2 * Mathf.Pow(0.9f, level - 1))) + (3 - 2 * Mathf.Pow(0.9f, level))), 1);
        // Level 1 gives 5*1 + 1.2 = 6.2 s for the current value and 6.0 + 1.38 = 7.4 s for the
        // next.
        next_itemIceDuration = (float)System.Math.Round(((5 * (3 - 2 * Mathf.Pow(0.9f, level))) + (3 - 2 * Mathf.Pow(0.9f, level + 1))), 1);
    }

	public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        // skillEndTime is built from itemIceDuration because durationTime stays 0 for this skill.
        skillEndTime = (long)(Time.time + itemIceDuration);
        // DateTime ticks are 100 ns: 6.2 s is 62,000,000 ticks, plus 300,000,000 for the 30 s
        // cooldown.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(itemIceDuration * 1000f * 10000f) + (long)(coolTime * 1000f * 10000f);
        IceSkillStart(targetPos);

        yield return StartCoroutine(DurationTimer());
        effectOFFobj.SetActive(true);
        // Breaks all pooled ice, not only the ice this use placed, and clears IcePool's zombie
        // map.
        IcePool.GetInstance.BreakAllIce();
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
    void IceSkillStart(Vector3 targetPos)
    {
        IcePool iceObj = IcePool.GetInstance;
        // Zombies are picked once, at the drop; any that walk in later are not frozen.
        Collider[] hitColliders = Physics.OverlapSphere(targetPos, 1f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if ((hitColliders[i].CompareTag("zombie")) && hitColliders[i].gameObject.activeInHierarchy)
            {
                Zombie targetZombie = hitColliders[i].GetComponent<Zombie>();
                // Every hit zombie gets the same freeze length. IcePool hands out ice in turn, so
                // with more zombies than pooled ice, earlier ice is reused.
                targetZombie.Frezee(itemIceDuration);
                iceObj.SetVisibleIce(targetZombie);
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
}
