/*
 * Slows every stage zombie and deals a small share of its health point value once a second for a
 * level-scaled number of ticks, then clears the slow. Use times both the duration and the cool end
 * from blizzard_duration rather than durationTime. AllDamage runs alongside the duration wait and
 * starts 2 s in. The zombie list is fetched again on each tick, so zombies added mid-storm are hit
 * too.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using BigNumbers;

public class Skill_Blizzard : Skill
{
    protected override void Awake()
    {
        skillType = en_skill.t_blizzard;
        //지속시간
        durationTime = 5 + level;
        //샤용후 제한시간
        coolTime = 420f;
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
        // Simplifies to 7 − 1.8 × 0.9^level, giving 5.2 at level 0 and about 6.37 at level 10,
        // approaching 7.
        blizzard_duration = 4 + 0.2f * Mathf.Pow(0.9f, level) + (3f - 2f * Mathf.Pow(0.9f, level));
        next_blizzard_duration = 4 + 0.2f * Mathf.Pow(0.9f, level + 1) + (3f - 2f * Mathf.Pow(0.9f, level + 1));
    }

    /// <summary>스킬 발동</summary>
    public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        // skillEndTime truncates Time.time + 5.2, so the run status lasts about 5 s, while the
        // storm itself is timed by AllDamage.
        skillEndTime = (long)(Time.time + blizzard_duration);
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(blizzard_duration * 1000f * 10000f) + (long)(coolTime * 1000f * 10000f);

        //-> 스킬 시작 비용
        Singleton<SkillMana>.GetInstance.UseMana(needMana);

        //-> 스킬 시작.

        Singleton<EffectPool>.GetInstance.blizzard.gameObject.SetActive(true);

        StartCoroutine(AllDamage());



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

    private IEnumerator AllDamage()
    {
        BigNumber damage = 0L;

        var waitSec = new WaitForSeconds(1.0f);
        yield return new WaitForSeconds(2f);

        // The float bound counts whole ticks, so 5.2 gives six ticks, at i = 0 to 5.
        for (int i = 0; i < blizzard_duration; i++)
        {
            List<Zombie> zombieList = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo;

            for (int j = 0; j < zombieList.Count; j++)
            {
                zombieList[j].SlowZombie();

                // Deals 3% of the health point value per tick, or 0.3% for bosses, so six ticks
                // total 18%.
                damage = zombieList[j].healthPoint * (zombieList[j].isBoss ? 0.003f : 0.03f);
                zombieList[j].UnderAttackZombie(null, damage, en_shotType.nomalShot);
            }

            yield return waitSec;
        }

        Singleton<EffectPool>.GetInstance.blizzard.gameObject.SetActive(false);

        // Releases only zombies still flagged slow, reading the list after the last tick's wait.
        for (int i = 0; i < Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.Count; i++)
        {
            if (Singleton<ZombieController>.GetInstance.ListStageZombiesCompo[i].isZombieSlow)
            {
                Singleton<ZombieController>.GetInstance.ListStageZombiesCompo[i].EndSlowZombie();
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
