/*
 * Holds the mine skill's cost, area and cooldown but deals no damage itself. ItemDrag spawns the
 * mine, passes itemMine_area to it, then starts the skill through SkillTrigger. With a duration of
 * 0, Use only waits on DurationTimer and then runs a 10-second cooldown unless a Lotion roll skips
 * it.
 */
using UnityEngine;
using System.Collections;

public class DragSkill_Mine : Skill
{
    public DragSkill_Mine()
    {
    }

    protected override void Awake()
    {
        skillType = en_skill.d_Mine;
        durationTime = 0f;
        coolTime = 10f;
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
		// Starts higher than the other drop skills: 50 at level 1, with 55 shown for the next
		// level.
		needMana = 50 + 5 * (level - 1);
		next_needMana = 50 + 5 * level;
	}
	
    public override void CalculationSkill()
    {
	    //AREA
	    itemMine_area = (float) System.Math.Round(0.5f * (3 - 2 * Mathf.Pow(0.9f, level - 1)), 2);
	    // The area goes from 0.5 toward 1.5, rounded to two decimals: level 1 gives
	    // 0.5*(3-2)=0.50, and the next level gives 0.5*1.2=0.60.
	    next_itemMine_area = (float) System.Math.Round(0.5f * (3 - 2 * Mathf.Pow(0.9f, level)), 2);
    }

	public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj) {
		skillEndTime = (long)(Time.time + durationTime);
        // With no duration, the cooldown ends at now plus 10 s, which is 100,000,000 ticks.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long) (durationTime * 1000f * 10000) + (long)(coolTime * 1000f * 10000f);

		yield return StartCoroutine(DurationTimer());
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

	public void EndSkill() {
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
