/*
 * Turns on a gold bonus in the Finger singleton for the skill's duration, with the amount tied to
 * the current day and the skill level. Use recomputes the amount first, so a day change since the
 * last level-up is picked up. It then sets jackpotGold and raises isJackpotTime. EndSkill lowers
 * the flag after the duration, or on Cancel, StopSkill or InitSkill.
 */
using UnityEngine;
using System.Collections;
using System;
using BigNumbers;

public class Skill_Jackpot : Skill
{
    protected override void Awake()
    {
        skillType = en_skill.t_JackpotTime;
        //지속시간
        durationTime = 15f;
        durationTimeBase = durationTime;
        //샤용후 제한시간
        coolTime = 600f;
        coolTimeBase = coolTime;
        //사용마나
        needMana = 0;
        base.Awake();
        CalculationSkill();
    }

    /// <summary>스킬 초기화</summary>
    public override void InitSkill()
    {
        base.InitSkill();
        EndSkill();
        Cancel();
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>스킬 레벨업</summary>
    public override void LevelUP(int levelUp)
    {
        base.LevelUP(levelUp);

        CalculationSkill();
    }
    /// <summary>스킬 연산</summary>
    public override void CalculationSkill()
    {

        BigNumber goldGrowth = 1.3;
        // Base gold grows 30% per day from 5 on day 1, so day 3 gives 5 × 1.69 = 8.45.
        BigNumber baseGold = 5 *goldGrowth.Pow(Singleton<StageController>.GetInstance.currentDay-1);

        // The base is passed through ToIntString and stored back before scaling.
        baseGold = baseGold.ToIntString();

        // Scales with the square root of level divided by 3, so level 0 gives 0 gold and level 9
        // gives exactly the base.
        jackPotTime_gold = baseGold * Mathf.Pow(level, 0.5f) / 3;
        next_jackPotTime_gold = baseGold * Mathf.Pow(level+1, 0.5f) / 3;
    }

    /// <summary>스킬 발동</summary>
    public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        skillEndTime = (long)(Time.time + durationTime);
        // A 15 s duration plus 600 s of cool time puts the cool end 615 s ahead in ticks.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(durationTime * 1000f * 10000f) + (long)(coolTime * 1000f * 10000f);

        //-> 스킬 시작 비용
        Singleton<SkillMana>.GetInstance.UseMana(needMana);

        //-> 스킬 시작.
        CalculationSkill();
        Singleton<Finger>.GetInstance.jackpotGold = jackPotTime_gold;
        Singleton<Finger>.GetInstance.isJackpotTime = true;
        //사운드
        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.skill_jackpot);

        // 스킬 종료까지의 시간
        yield return StartCoroutine(DurationTimer());

        EndSkill();

        if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwHousehold.Lotion.ToString()))
        {
            int count = Singleton<Player>.GetInstance.zwCount[en_zwHousehold.Lotion.ToString()];
            float prob = (count * 5) + 15f;

            if (count != 0 && UnityEngine.Random.Range(0f, 100f) < prob) status = en_status.wait;
            else yield return StartCoroutine(CoolTimer());
        }
        else yield return StartCoroutine(CoolTimer());
    }

    /// <summary>스킬 종료</summary>
    public void EndSkill()
    {
        Singleton<Finger>.GetInstance.isJackpotTime = false;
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
