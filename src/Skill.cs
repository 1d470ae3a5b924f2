/*
 * Defines the skill kinds and the base behaviour every skill shares: loading saved state,
 * item-based timing changes, and the run and cool timers that drive status. A subclass sets its
 * type and times in Awake before calling base.Awake. Its Use coroutine sets skillEndTime in
 * Time.time seconds and skillCoolEndTime in DateTime ticks, then yields on DurationTimer (status
 * run) and CoolTimer (status cool, then wait). InitSkillInfo restores status, level and both end
 * times from the save, and OnEnable resumes the cooldown after re-entry. The timers refresh
 * _timer, fillAmount and _timeString once a second for display.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using BigNumbers;

/// <summary>스킬 종류 enum</summary>
public enum en_skill
{
       /// <summary>
       /// The save array is indexed by this enum's integer value, so reordering or inserting
       /// members changes which saved entry each skill reads.
       /// </summary>
       d_Fire,
       d_Ice,
       d_Mine,
       d_Gas,
       d_Blackhole,
       t_xSlash,
       t_JackpotTime,
       t_Shield,
       t_Heads,
       t_AirStrike,
       t_PartyTime,
       t_Shockwave,
       t_TimeSleep,
       t_dwarf,
       t_blizzard
}

/// <summary>
/// 스킬들의 부모 클레스. 스킬 클레스를 상속받으려면 버튼 이벤트 스크립트의 Skill 변수에 스킬 클레스가 연결되어야 함.
/// 스킬 버튼도 사용할 스킬에 연결 되어 있어야 함.
/// </summary>
public class Skill : MonoBehaviour
{
       public int level;

       public en_status status;
       public long skillEndTime; //스킬 발동 지속 시간
       public long skillCoolEndTime; //스킬 사용 지속시간

       /// <summary>스킬 종류</summary>
       public en_skill skillType;

       [HideInInspector]
       public float durationTime; //스킬의 지속 시간
       [HideInInspector]
       public float durationTimeBase;
       [HideInInspector]
       public float coolTime; //스킬의 쿨타임
       [HideInInspector]
       public float coolTimeBase;

       // i cool
       [HideInInspector] public float _timeOffset;
       [HideInInspector] public float _timer;
       [HideInInspector] public float fillAmount;
       [HideInInspector]
       public StringBuilder _timeString;
       /// <summary>
       /// A single 1 s wait, created in Awake and reused by both timers.
       /// </summary>
       protected WaitForSeconds delayInterval;

       /// <summary>스킬 사용 비용</summary>
       public float needMana;
       public float next_needMana;

       //인벤토리 관련 스킬 들!
       /// <summary>itemFire 범위</summary>
       public float itemFire_area;
       public float next_itemFire_area;

       /// <summary>itemIce 동결시간</summary>
       public float itemIceDuration;
       public float next_itemIceDuration;

       /// <summary>itemMine 범위</summary>
       public float itemMine_area;
       public float next_itemMine_area;

       /// <summary>itemGas 피해량</summary>
       public float itemGas_damageRatioPerSecond;
       public float next_itemGas_damageRatioPerSecond;

       /// <summary>itemBlackhole 지속시간</summary>
       public float itemBlackholeDuration;
       public float next_itemBlackholeDuration;

       /// <summary>헤드샷 횟수 증가 / 초당</summary>
       public int xSlash_countPerSecond;
       public int next_xSlash_countPerSecond;


       /// <summary>헤드샷 확률 비율(2x, 3x, 4x )</summary>
       public float heads_probability;
       public float next_heads_probability;

       public float shield_duration;
       public float next_shield_duration;

       public BigNumber jackPotTime_gold;
       public BigNumber next_jackPotTime_gold;

       public BigNumber airStrike_damageRatio;
       public BigNumber next_airStrike_damageRatio;

       /// <summary>파티시간</summary>
       public float partyTime_duration;
       public float next_partyTime_duration;

       /// <summary>밀쳐내는 거리</summary>
       public float shockWave_distance;
       public float next_shockWave_distance;

       public float timeSleep_time;
       public float next_timeSleep_time;

       public float mini_hpRatio;
       public float next_mini_hpRatio;

       public float blizzard_duration;
       public float next_blizzard_duration;

       public SkillTrigger skillTrigger;

       protected Player _player;

       protected virtual void Awake()
       {
              _player = Singleton<Player>.GetInstance;
              _timeString = new StringBuilder();
              delayInterval = new WaitForSeconds(1f);
       }

       public void InitSkillInfo()
       {
              AllData loadObj = Singleton<GameManager>.GetInstance.loadObject;

              // With no save, the skill starts at level 0 in wait, and both end times keep their
              // current values.
              if (loadObj == null)
              {
                     status = en_status.wait;
                     level = 0;
              }
              else
              {
                     status = loadObj.skillData.skillSaveArr[(int)skillType].status;
                     level = loadObj.skillData.skillSaveArr[(int)skillType].level;
                     skillEndTime = loadObj.skillData.skillSaveArr[(int)skillType].skillEndTime;
                     skillCoolEndTime = loadObj.skillData.skillSaveArr[(int)skillType].skillCoolEndTime;
              }
              //배터리
              if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwHousehold.Battery.ToString()))
              {
                     int count = Singleton<Player>.GetInstance.zwCount[en_zwHousehold.Battery.ToString()];
                     // Each Battery cuts 5%, then one further 5% cut follows, and both results are
                     // truncated to whole seconds. With 2 Batteries, 300 s becomes about 300 × 0.9
                     // × 0.95 ≈ 256 s. Each call scales the current coolTime again.
                     coolTime = (long)(coolTime * (1f - (0.05f * count)));
                     coolTime = (long)(coolTime * 0.95f);
              }
              //라이터
              if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwHousehold.Lighter.ToString()))
              {
                     int count = Singleton<Player>.GetInstance.zwCount[en_zwHousehold.Lighter.ToString()];
                     // Each Lighter adds 20% duration, truncated to whole seconds, so 60 s with 1
                     // Lighter becomes 72 s. A duration of 0 stays 0.
                     durationTime = (long)(durationTime * (1 + (0.2f * count)));
              }


              if (status == en_status.cool)
              {
                     StartCoroutine(CoolTimer());
              }

              skillTrigger.UpdateCoolTimeUI();

              // Applies the same resume step used on re-entry to the freshly loaded status.
              OnEnable();
       }

       /// <summary>스텐바이모드 등 재진입시 실행</summary>
       public void OnEnable()
       {
              switch (status)
              {
                     case en_status.wait:

                            break;
                     // A skill that was running or cooling is cut short and goes straight to the
                     // cooldown. Because skillCoolEndTime is in wall-clock ticks, time spent away
                     // counts toward it.
                     case en_status.run:
                     case en_status.cool:
                            StopSkill();
                            StartCoroutine(CoolTimer());
                            break;
              }
       }

       /// <summary>스킬 초기화</summary>
       public virtual void InitSkill()
       {
              // Stopping coroutines halts any running Use, DurationTimer or CoolTimer before the
              // status reset.
              StopAllCoroutines();
              status = en_status.wait;
              level = 0;
       }

       /// <summary>스킬 연산</summary>
       public virtual void CalculationSkill() { }
       public virtual void CalculationMana() { }

       /// <summary>스킬 레벨업</summary>
       public virtual void LevelUP(int levelUp)
       {
              level += levelUp;
              Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.skillUpgradeCount, levelUp);
       }

       /// <summary>스킬 발동</summary>
       public virtual IEnumerator Use(Vector3 targetPos, GameObject effectONobj, GameObject effectOFFobj) { yield return null; }

       /// <summary>스킬 종료까지 대기</summary>
       public virtual IEnumerator DurationTimer()
       {
              status = en_status.run;
              // skillEndTime holds whole seconds of Time.time, so the loop ends once Time.time
              // passes that value, checked once a second.
              while (Time.time <= skillEndTime)
              {
                     _timer = skillEndTime - Time.time;
                     _timeString.Length = 0;
                     _timeString.Append("[00FF00]");
                     _timeString.Append(Mathf.Floor(_timer / 60f).ToString("00"));
                     _timeString.Append(":");
                     // With 125 s left the text reads 02:05 inside the green tag pair.
                     _timeString.Append((_timer % 60f).ToString("00"));
                     _timeString.Append("[-]");
                     yield return delayInterval;
              }
       }
       /// <summary>사용후 쿨타임</summary>
       public virtual IEnumerator CoolTimer()
       {
              status = en_status.cool;
              // fillAmount is the remaining seconds over coolTime, running from about 1 down to 0,
              // so 150 s left of 300 gives 0.5.
              float _timeOffset = (1f / coolTime);
              while (System.DateTime.Now.Ticks <= skillCoolEndTime)
              {
                     // Integer division by 10,000,000 ticks per second yields whole seconds left.
                     _timer = (skillCoolEndTime - System.DateTime.Now.Ticks) / 10000000;
                     fillAmount = _timer * _timeOffset;
                     _timeString.Length = 0;
                     _timeString.Append(Mathf.Floor(_timer / 60f).ToString("00"));
                     _timeString.Append(":");
                     _timeString.Append((_timer % 60f).ToString("00"));
                     yield return delayInterval;
              }
              // A coroutine stopped early never reaches this line, so status stays as last set.
              status = en_status.wait;
       }

       public virtual void Cancel()
       {
              skillEndTime = 0;
              // With both end times at zero, any running timer loop fails its condition on the
              // next check and exits.
              skillCoolEndTime = 0;
       }
       /// <summary>스킬 강제종료</summary>
       public virtual void StopSkill() { skillEndTime = 0; }
}
