/*
 * Drives the fire drop skill. It sets a fixed timing and derives a level-based mana cost and fire
 * width. Use starts DealDamage and HideEffect side by side and waits on the base DurationTimer. It
 * then hides the hit effect and either runs the cooldown or skips it on a chance set by the
 * player's Lotion count. DealDamage resizes the shared FireBox and reads its contacts on each
 * tick, so nothing else should resize or sample that box while the skill runs.
 */
using UnityEngine;
using System.Collections;
using BigNumbers;

public class DragSkill_Fire : Skill {

    protected override void Awake()
    {
        skillType = en_skill.d_Fire;
        durationTime = 5.0f;
        durationTimeBase = durationTime;
		coolTime =	0f;
        coolTimeBase = coolTime;
        needMana = 20;
        base.Awake();
        // CalculationMana replaces the needMana assigned above, giving 30 at level 1.
        CalculationSkill();
        CalculationMana();
    }
    public override void InitSkill()
    {
        base.InitSkill();
        // EndSkill has an empty body, so these calls reach only base.InitSkill and base.Cancel.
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
        // The cost starts at 30 and rises by 5 per level: level 1 costs 30, and 35 is shown as the
        // next level's cost.
        needMana = 30 + 5 * (level - 1);
        next_needMana = 30 + 5 * level;
    }
    public override void CalculationSkill()
    {
        float sumArea = 1;
        // The width grows from 1 toward 5 as 0.9^(level-1) shrinks, rounded to one decimal: level
        // 1 gives 5-4=1.0 and level 2 gives 5-3.6=1.4.
        itemFire_area = (float)System.Math.Round((sumArea * (5 - 4 * Mathf.Pow(0.9f, level - 1))), 1);
        next_itemFire_area = (float)System.Math.Round((sumArea * (5 - 4 * Mathf.Pow(0.9f, level ))), 1);
    }
    
    public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        skillEndTime = (long)(Time.time + durationTime);
        // Duration and cooldown are converted to DateTime ticks of 100 ns: 5 s is 50,000,000
        // ticks, and the 0 s cooldown adds nothing.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(durationTime * 1000f * 10000) + (long)(coolTime * 1000f * 10000f);
        
        StartCoroutine(DealDamage(targetPos));
        // Turns the end effect on 3 seconds before the duration ends, which is 2 s after the start
        // with a 5 s duration.
        StartCoroutine(HideEffect(durationTime - 3f, effectONobj, effectOFFobj));

        yield return StartCoroutine(DurationTimer());

        // Hides the hit effect when the duration ends; the end effect turned on by HideEffect
        // stays on.
        effectONobj.SetActive(false);
        EndSkill();
        
        if (Player.GetInstance.zwCount.ContainsKey(en_zwHousehold.Lotion.ToString())) {
	        int count = Player.GetInstance.zwCount[en_zwHousehold.Lotion.ToString()];
	        // The chance in percent of skipping the cooldown is 5 per Lotion plus 15, so 2 Lotions
	        // give 25%; a count of 0 never skips.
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

    private IEnumerator DealDamage(Vector3 targetPos) {
        WaitForSeconds waitSec = new WaitForSeconds(1f);

        // There is one tick per whole second of durationTime, so 5 ticks for 5 s. Each tick also
        // waits one physics step inside TriggerCheckStart, so ticks run slightly more than a
        // second apart.
        for(int i = 0; i < durationTime; i++) {
            FireBox.GetInstance.SetFireSize(itemFire_area);
            yield return StartCoroutine(FireBox.GetInstance.TriggerCheckStart());
            
	        var colList = FireBox.GetInstance.GetZombies();
	        
	        for (int j = 0; j < colList.Count; j++)
	        {
                if (colList[j] != null && colList[j].CompareTag("zombie") && colList[j].gameObject.activeInHierarchy)
                {
                    Zombie targetZombie = colList[j].GetComponent<Zombie>();
					// The first tick takes 15% of healthPoint (1.5% for bosses) and later ticks
					// take 5% (0.5%), each computed from healthPoint as it stands on that tick.
					BigNumber damage = targetZombie.healthPoint * (targetZombie.isBoss ? 0.015f : 0.15f);
	                if (i != 0) {
		                damage = targetZombie.healthPoint * (targetZombie.isBoss ? 0.005f : 0.05f);
	                }
	                
                    targetZombie.UnderAttackZombie(null, damage, en_shotType.nomalShot);
                }
            }
	        

	        yield return waitSec;
        }
    }

    public void EndSkill() {
		
    }
    public override void Cancel()    {
        EndSkill();
        base.Cancel();
    }
    public override void StopSkill()
    {
        EndSkill();
        base.StopSkill();
    }

    IEnumerator HideEffect(float time, GameObject effectONobj, GameObject effectOFFobj) {
        yield return new WaitForSeconds(time);
        effectOFFobj.SetActive(true);
    }
}
