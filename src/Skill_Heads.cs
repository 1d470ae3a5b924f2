/*
 * Multiplies every gunner's critical damage by a level-scaled factor for the skill's duration and
 * shows an effect on gunners above level 0. When the skill ends, critical damage is restored.
 * EndSkill restores it by recomputing through Calculation_criticalDMG rather than dividing.
 * EndSkill also runs from Cancel, StopSkill and InitSkill, so each of those paths removes the
 * boost.
 */
using UnityEngine;
using System.Collections;
using System;

public class Skill_Heads : Skill
{
    protected override void Awake()
    {
        skillType = en_skill.t_Heads;
        //지속시간
        durationTime = 60f;
        durationTimeBase = durationTime;
        //샤용후 제한시간
        coolTime = 360f;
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
        heads_probability = 3f - 1.5f * Mathf.Pow(0.95f,level);
        // Level 0 gives 3 − 1.5 = 1.5×, and the factor rises toward 3×, about 2.1× at level 10.
        next_heads_probability = 3f - 1.5f * Mathf.Pow(0.95f, level+1);
    }

    /// <summary>스킬 발동</summary>
    public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        skillEndTime = (long)(Time.time + durationTime);
        // A 60 s duration plus 360 s of cool time puts the cool end 420 s (4,200,000,000 ticks)
        // ahead.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(durationTime * 1000f * 10000f) + (long)(coolTime * 1000f * 10000f);

        //-> 스킬 시작 비용
        Singleton<SkillMana>.GetInstance.UseMana(needMana);

        //-> 스킬 시작.

        for (int i = 0; i < _player.listGunner.Count; i++)
        {
            if (_player.listGunner[i].level > 0)
            {
                Singleton<EffectPool>.GetInstance.ShowHeadShotSkillEff(i, true);
            }

            // The multiplier is applied to every gunner, including level 0 ones that get no
            // effect.
            _player.listGunner[i].criticalDamage *= heads_probability;
        }

        //사운드
        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.skill_Sharpshooter);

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
        // Hides the effect at every gunner index, whether or not it was shown.
        for (int i = 0; i < Singleton<Player>.GetInstance.listGunner.Count; i++)
        {
            Singleton<EffectPool>.GetInstance.ShowHeadShotSkillEff(i, false);
            Singleton<Player>.GetInstance.listGunner[i].Calculation_criticalDMG();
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
