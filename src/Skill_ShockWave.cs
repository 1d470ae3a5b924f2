/*
 * Restarts a push particle effect and, once at use, pushes back every living zombie whose local z
 * is below a threshold by a distance that grows with level. With zero duration the run timer ends
 * at once or after one tick, and the cooldown then starts unless Lotion items skip it.
 * CalculationSkill, run in Awake and LevelUP, sets shockWave_distance, which PushZombie reads.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Skill_ShockWave : Skill
{
    protected override void Awake()
    {
        skillType = en_skill.t_Shockwave;
        //지속시간
        durationTime = 0;
        //샤용후 제한시간
        coolTime = 180f;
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
        // At level 0 the push is 1.5, and each level adds 0.1.
        shockWave_distance = 1.5f + level * 0.1f;
        // At level 10 the push is 1.5 + 1.0 = 2.5.
        next_shockWave_distance = 1.5f + (level+1) * 0.1f;
    }

    /// <summary>스킬 발동</summary>
    public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        // With durationTime zero this is Time.time cut to whole seconds, so the DurationTimer loop
        // body runs at most once.
        skillEndTime = (long)(Time.time + durationTime);
        // With coolTime at 180 s the cooldown adds 1,800,000,000 ticks to the current time.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(durationTime * 1000f * 10000f) + (long)(coolTime * 1000f * 10000f);

        //-> 스킬 시작 비용
        Singleton<SkillMana>.GetInstance.UseMana(needMana);

        //-> 스킬 시작.

        Singleton<EffectPool>.GetInstance.push.GetComponent<ParticleSystem>().Clear();
        // Together with the Clear above and the Play below, toggling restarts the effect from
        // empty even while particles from an earlier use remain.
        Singleton<EffectPool>.GetInstance.push.gameObject.SetActive(false);
        Singleton<EffectPool>.GetInstance.push.gameObject.SetActive(true);
        Singleton<EffectPool>.GetInstance.push.GetComponent<ParticleSystem>().Play();
        // The push is applied in this frame, before any waiting, so zombies that spawn later are
        // not pushed.
        PushZombie();

        //사운드
        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.skill_shockWave);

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

    private void PushZombie()
    {
        List<Zombie> list = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo;
        for (int i = 0; i < list.Count; i++)
        {
            // Zombies in the die state are skipped so they are not moved.
            if (list[i].zombieState != en_zombieAnimation.die)
            {
                // Only zombies with local z below -4 are pushed.
                if (list[i].transform.localPosition.z < -4f)
                {
                    list[i].PushBackZombie(shockWave_distance);
                }
            }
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
