/*
 * Shrinks every non-boss zombie on the stage, scaling its size and both health values by one
 * level-based factor, then puts the skill on cooldown. Use restarts a shared effect and starts
 * AllDamage without waiting for it. It then waits on the base DurationTimer and either runs
 * CoolTimer or, on a chance set by the Lotion item count, goes straight back to wait. AllDamage
 * keeps its own 2.5 s and 1.5 s timing, separate from the duration wait.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using BigNumbers;

/// <summary>스킬 : 좀비 감소</summary>
public class SKill_Mini : Skill
{
    protected override void Awake()
    {
        skillType = en_skill.t_dwarf;
        //지속시간
        durationTime = 0;
        //샤용후 제한시간
        coolTime = 300f;
        // coolTimeBase keeps the value before InitSkillInfo scales coolTime for Battery items.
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
        //적 체력회복량
        mini_hpRatio = 0.6f - 0.3f * Mathf.Pow(0.985f, level);
        // Level 0 gives 0.6 − 0.3 = 0.3, and the ratio rises toward 0.6 as 0.985^level shrinks, to
        // about 0.53 at level 100.
        next_mini_hpRatio = 0.6f - 0.3f * Mathf.Pow(0.985f, level + 1);
    }

    /// <summary>스킬 발동</summary>
    public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        skillEndTime = (long)(Time.time + durationTime);
        // The cool end is in wall-clock ticks (10,000,000 per second), so 300 s adds 3,000,000,000
        // ticks. With durationTime 0 the skill end is Time.time truncated, so the duration wait
        // ends almost at once.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(durationTime * 1000f * 10000f) + (long)(coolTime * 1000f * 10000f);

        //-> 스킬 시작 비용
        Singleton<SkillMana>.GetInstance.UseMana(needMana);

        //-> 스킬 시작.

        // 이펙트
        Singleton<EffectPool>.GetInstance.small.gameObject.SetActive(false);
        // Turning the effect off and then on restarts it, even if it is still active from an
        // earlier use.
        Singleton<EffectPool>.GetInstance.small.gameObject.SetActive(true);

        //사운드
        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.timetravel);

        StartCoroutine(AllDamage());


        // 스킬 종료까지의 시간
        yield return StartCoroutine(DurationTimer());

        EndSkill();

        if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwHousehold.Lotion.ToString()))
        {
            int count = Singleton<Player>.GetInstance.zwCount[en_zwHousehold.Lotion.ToString()];
            // Each Lotion adds 5 points to a 15% base, so 2 Lotions give a 25% chance to skip the
            // cool time. A count of 0 never skips.
            float prob = (count * 5) + 15f;

            if (count != 0 && UnityEngine.Random.Range(0f, 100f) < prob) status = en_status.wait;
            else yield return StartCoroutine(CoolTimer());
        }
        else yield return StartCoroutine(CoolTimer());
    }

    private IEnumerator AllDamage()
    {
        yield return new WaitForSeconds(2.5f);

        List<Zombie> zombieList = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo;

        // At level 0 the ratio 0.3 gives size 0.7, so a non-boss zombie shrinks to 70% scale and
        // keeps 70% of both health values.
        float size = 1 - mini_hpRatio;

        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.dwarfSkill);

        for (int i = 0; i < zombieList.Count; i++)
        {
            if (!zombieList[i].isBoss)
            {
                zombieList[i].transform.localScale = Vector3.one * size;
                zombieList[i].healthPoint *= size;
                zombieList[i].currentHealthPoint *= size;
            }

            // Effects are matched to zombies by index, so zombies past the pool's length get none.
            // Bosses still get an effect even though they are not shrunk.
            if (i < Singleton<EffectPool>.GetInstance.dwarfEffArr.Length)
            {
                Singleton<EffectPool>.GetInstance.dwarfEffArr[i].transform.position = zombieList[i].transform.position;
                Singleton<EffectPool>.GetInstance.dwarfEffArr[i].gameObject.SetActive(true);
            }
        }

        yield return new WaitForSeconds(1.5f);

        // Hides the whole pool, including slots that were not shown in this use.
        for (int i = 0; i < Singleton<EffectPool>.GetInstance.dwarfEffArr.Length; i++)
        {
            Singleton<EffectPool>.GetInstance.dwarfEffArr[i].gameObject.SetActive(false);
        }
    }

    /// <summary>스킬 종료</summary>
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
