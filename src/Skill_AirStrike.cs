/*
 * Deals a level-scaled share of each stage zombie's health point value as damage in one pass, with
 * a tenth of that for bosses, then runs the shared duration and cooldown flow. Use starts
 * AllDamage without waiting on it. AllDamage shows the strike effect, waits 1 s, shakes the
 * camera, hits every listed zombie, plays three blasts 0.1 s apart and hides the effect 3 s later.
 * Because durationTime is 0, the cool time starts almost at once.
 */
using UnityEngine;
using System.Collections;
using System;
using BigNumbers;

public class Skill_AirStrike : Skill
{
    protected override void Awake()
    {
        skillType = en_skill.t_AirStrike;
        //지속시간
        durationTime = 0;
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
        airStrike_damageRatio = 0.8f - 0.4f * Mathf.Pow(0.985f,level);
        // Level 0 gives 0.8 − 0.4 = 0.4 of the health point value, and the ratio rises toward 0.8
        // with level.
        next_airStrike_damageRatio = 0.8f - 0.4f * Mathf.Pow(0.985f, level+1);
    }

    /// <summary>스킬 발동</summary>
    public override IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj)
    {
        skillEndTime = (long)(Time.time + durationTime);
        // 600 s of cool time puts the cool end 6,000,000,000 ticks past now.
        skillCoolEndTime = System.DateTime.Now.Ticks + (long)(durationTime * 1000f * 10000f) + (long)(coolTime * 1000f * 10000f);

        //-> 스킬 시작 비용
        Singleton<SkillMana>.GetInstance.UseMana(needMana);

        //-> 스킬 시작.

        StartCoroutine(AllDamage());


        // 스킬 종료까지의 시간
        yield return StartCoroutine(DurationTimer());

        EndSkill();

        if(Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwHousehold.Lotion.ToString()))
        {
            int count = Singleton<Player>.GetInstance.zwCount[en_zwHousehold.Lotion.ToString()];
            // With 3 Lotions there is a 30% chance to go straight back to wait without any cool
            // time.
            float prob = (count * 5) + 15f;

            if (count != 0 && UnityEngine.Random.Range(0f, 100f) < prob) status = en_status.wait;
            else yield return StartCoroutine(CoolTimer());
        }
        else yield return StartCoroutine(CoolTimer());
    }

    private IEnumerator AllDamage()
    {
        SoundManager _sound = Singleton<SoundManager>.GetInstance;
        Singleton<EffectPool>.GetInstance.airAttack.gameObject.SetActive(true);
        _sound.PlaySFX(en_effectSound.AirStrike);

        yield return new WaitForSeconds(1.0f);
        WaitForSeconds wiatSec = new WaitForSeconds(0.1f);

        Singleton<CameraController>.GetInstance.ShakeCamera(Vector3.one * 0.3f, 0.8f);

        BigNumber damage = 0;
        for (int i = 0; i < Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.Count; i++)
        {
            var zombie = Singleton<ZombieController>.GetInstance.ListStageZombiesCompo[i];
            // At level 0 a zombie with a health point value of 1000 takes 400, or 40 if it is a
            // boss.
            damage = zombie.healthPoint * airStrike_damageRatio;

            if (zombie.isBoss)
            {
                damage *= 0.1;
            }

            zombie.UnderAttackZombie(null, damage, en_shotType.nomalShot);
        }
        _sound.PlaySFX(en_effectSound.MineBoom);

        yield return wiatSec;
        _sound.PlaySFX(en_effectSound.MineBoom);

        yield return wiatSec;
        _sound.PlaySFX(en_effectSound.MineBoom);
        // The effect stays up 3 s after the last blast, about 4.2 s after Use.
        yield return new WaitForSeconds(3f);

        Singleton<EffectPool>.GetInstance.airAttack.gameObject.SetActive(false);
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
