/*
 * Gives each gunner that is not groggy a fever lasting partyTime_duration, waits out that same
 * duration, then cancels fever on every gunner and starts the cooldown, which Lotion items may
 * skip. CalculationSkill, run from Awake and LevelUP, sets partyTime_duration, and Use reads it
 * for the fever length, the run timer and the cooldown end, so the three stay in step.
 */
using UnityEngine;
using System.Collections;
using System;

public class Skill_PartyTime : Skill
{
    protected override void Awake()
    {
        skillType = en_skill.t_PartyTime;
        //지속시간
        durationTime = level + 14;
        //샤용후 제한시간
        coolTime = 900f;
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
        // base.InitSkill stops all coroutines, so Use never reaches its own EndSkill; fever is
        // removed here instead.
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
        // At level 0 this is 14 + 1 = 15 s; each level adds about 1 s.
        partyTime_duration = level + 14 + (3f - 2f * Mathf.Pow(0.9f, level));
        // At level 0 the next value is 1 + 14 + 1.2 = 16.2 s.
        next_partyTime_duration = level + 1 + 14 + (3f - 2f * Mathf.Pow(0.9f, level + 1));
    }

    /// <summary>스킬 발동</summary>
    public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        // Timed from partyTime_duration, not durationTime, so Lighter items do not lengthen it;
        // truncation turns 100.7 + 15 into 115.
        skillEndTime = (long)(Time.time + partyTime_duration);
        // The cooldown clock starts after the party: at level 0 it ends 15 + 900 = 915 s after
        // use.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(partyTime_duration * 1000f * 10000f) + (long)(coolTime * 1000f * 10000f);

        //-> 스킬 시작 비용
        Singleton<SkillMana>.GetInstance.UseMana(needMana);

        //-> 스킬 시작.
        for (int i = 0; i < Singleton<Player>.GetInstance.listGunner.Count; i++)
        {
            // Groggy gunners get no fever.
            if(Singleton<Player>.GetInstance.listGunner[i].status != en_gunnerStatus.groggy)
            {
                Singleton<Player>.GetInstance.listGunner[i].Fever(partyTime_duration, false);
            }
            
        }

        // 스킬 종료까지의 시간
        yield return StartCoroutine(DurationTimer());

        EndSkill();

        if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwHousehold.Lotion.ToString()))
        {
            int count = Singleton<Player>.GetInstance.zwCount[en_zwHousehold.Lotion.ToString()];
            float prob = (count * 5) + 15f;

            // On a skip, status goes straight to wait and CoolTimer is not started.
            if (count != 0 && UnityEngine.Random.Range(0f, 100f) < prob) status = en_status.wait;
            else yield return StartCoroutine(CoolTimer());
        }
        else yield return StartCoroutine(CoolTimer());
    }

    /// <summary>스킬 종료</summary>
    public void EndSkill()
    {
        for (int i = 0; i < Singleton<Player>.GetInstance.listGunner.Count; i++)
        {
            // Fever from any source is cancelled, not only fever this skill started.
            if (Singleton<Player>.GetInstance.listGunner[i].isFeverTime)
            {
                Singleton<Player>.GetInstance.listGunner[i].FeverCancel(); 
            }
        }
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
