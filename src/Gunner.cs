/*
 * Runs one gunner unit in a Unity scene. It loads saved progress, derives combat stats from a
 * per-grade base table, and fires at the nearest zombie. InitGunner copies save data and calls
 * InitThisGunnerCurrentInfo to recompute every stat, then GunnerGradeUp spawns the model for the
 * current grade. Resurrection starts the repeating SearchTarget invoke and the OpenFire and
 * RecoveryHP coroutines. SearchTarget writes target and targetZombieCompo, which OpenFire reads
 * every frame to fire, roll shot types, spend ammo and charge the fever gauge. Death and Rebirth
 * stop those same invokes and coroutines, and several stats also depend on the Player.zwCount item
 * counts.
 */
using System;
using BigNumbers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 거너 객체
/// </summary>
public class Gunner : MonoBehaviour
{
    /// <summary>
    /// Cast to int and used as the index into gunnerBaseStats and as part of the prefab path, so
    /// its numeric value must stay within that array's five entries.
    /// </summary>
    public en_gunnersGrade grade;
    /// <summary>
    /// Indexes GUNNEREXTRAATTACKVALUE in Calculation_Damage and adds 20 max HP per step in
    /// Calculation_HealthPoint. EvolutionGunner promotes grade at every sixth step.
    /// </summary>
    public int grade_sub;
    /// <summary>
    /// A level of 0 or less keeps the gunner hidden in InitGunner and Rebirth. Calculation_Damage
    /// uses level - 1 as the exponent, so level 1 gives the base attack.
    /// </summary>
    public int level;

    /// <summary>
    /// Feeds the damage coefficient in Calculation_Damage and GetThisGunGrowth, and the exponent of
    /// GetStatsUpgradePrice.
    /// </summary>
    public int level_Stats;                  //통계업그레이드 레벨
    public int level_damage;                 //공격력 레벨
    public int level_healthPoint;            //체력 레벨
    public int level_reloadTime;             //장전속도 레벨
    public int level_shotInterval;           //총발사간격 레벨
    public int level_splashArea;             //스플래쉬반경 레벨
    public int level_rounds;                 //장탄량
    public int level_accuracy;               //명중도
    public int level_criticalDMG;            //치명타 데미지

    /// <summary>
    /// Compared against hpGageArr for the HP bar. UnderAttack calls Death once this reaches zero or
    /// below.
    /// </summary>
    public BigNumber currentHealthPoint; //현재 체력	

    public int current_ammo;                 //현재 장탄수
    /// <summary>
    /// Kept in the range 0 to 10. feverCharge clamps it at 10, OnTouchGunner needs exactly a full
    /// 10, and the UI receives it scaled by 0.1.
    /// </summary>
    public float current_feverGage;       //현재 피버게이지
    public bool isFeverTime;              // 피버타임

    public bool isGodmode;                   //무적여부

    public BigNumber finalAttackPoint;           //최종 공격력

    public BigNumber extraAttackPoint;           //추가 공격력

    public BigNumber nextAttackPoint;            //다음 공격력

    public BigNumber extraNextAttackPoint;       //추가 다음 공격력

    public BigNumber maxHealthPoint; //최대 체력	
    public BigNumber nextMaxHealthPoint; //다음 최대 체력	
    /// <summary>
    /// Every write goes through this setter so the cached WaitForSeconds that OpenFire yields
    /// always matches the interval without allocating a new one per shot.
    /// </summary>
    public float shotInterval
    {
        get { return shot_interval; }
        set
        {
            shot_interval = value;
            waitForShot = new WaitForSeconds(value);
        }
    }
    public float feverShotInterval;          //피버 발사간격
    public float range;                      //사거리
    public float reloadTime;                 //장전속도
    /// <summary>
    /// Writing this field directly would leave waitForShot holding the old delay.
    /// </summary>
    float shot_interval;                     //발사 간격
    public float splashArea;                 //스플래쉬반경
    public int maxAmmo;                      //최대 장탄량
    public float accuracy;                   //명중도
    public BigNumber criticalDamage;              //치명타 데미지
    public float feverCritical;              //피버 치명타 확률
    public bool isReload;

    public en_gunnerStatus status;           //현재 상태
    public en_effectSound fireSound;         //공격효과음	
    public Animation gunnerAnim;		 //거너 애니메이션	
    public Transform target;                 //타겟
    public Zombie targetZombieCompo;         //타겟 좀비 컴포넌트
    public float closeDistance;              //현재 타겟 거리
    public Transform gunnerTransform;        // 거너 트랜스폼
    public GunnerUIController gunnerUI;       // 거너UI
    public WaitForSeconds waitForShot;        // 슈팅 대기
    /// <summary>
    /// Built in Fever from half of feverShotInterval and yielded between shots only while
    /// isFeverTime is set.
    /// </summary>
    WaitForSeconds waitForFever;

    /// <summary>
    /// Set in Fever to 2, times 1.5 per Chicken. OpenFire multiplies it into damage only during
    /// fever.
    /// </summary>
    float feverDamagePercent;   // 피버타임 데미지 증가 배율

    /// <summary>
    /// One hundred thresholds, where entry i is i percent of maxHealthPoint.
    /// Calculation_HealthPoint rebuilds it whenever max HP is recomputed.
    /// </summary>
    public BigNumber[] hpGageArr;

    /// <summary>
    /// Per-grade base values. Every stat formula and the model path index this with (int)grade,
    /// while the attack extras always read entry 0's base_shotinterval.
    /// </summary>
    public GunnerBaseInfo[] gunnerBaseStats = new GunnerBaseInfo[5];
	readonly int masterLevel = 5;
    public GameObject gunnerModel;           //3D 모델
    public GameObject gunnerTomb;            // 거너 무덤 오브젝트

    public Player _player;
    GameManager _gameManager;
    public SoundManager _sound;
    public TweenAlpha hitTween;

    public static readonly BigNumber[] GUNNEREVOLUTIONPRICE = { 30, 45, 60, 75, 90,
														120, 150, 180, 210, 240,
														270, 300, 350, 400, 450,
														500, 550, 750, 1000, 1250,
														1500, 1750, 2000, 3000, 4000,
														5000, 7500, 10000, 25000, 50000 };
    /// <summary>
    /// Thirty values indexed by grade_sub. A value v adds 5 × 1.4^(v−1) × 0.04 × base_shotinterval
    /// of entry 0 as extra attack. For example, v = 13 gives about 56.7 × 0.2 ≈ 11.3 times that
    /// interval.
    /// </summary>
    public static readonly BigNumber[] GUNNEREXTRAATTACKVALUE = { 0, 13, 15, 20, 25, 30,
                                                                35,40, 45, 50, 55, 60,
                                                                70, 80, 90, 100, 110, 120,
                                                                130, 140, 150, 160, 170, 180,
                                                                200, 220, 240, 260, 300, 350 };

    ConfigGame _configGame;                // 공용 config
    en_shotType shotType;                    // 샷 타입

    /// <summary>
    /// Scratch values written by each GetShotType call and kept only until the next roll.
    /// </summary>
    float randShot;       //총 확률
    float missShot;       //안맞는 확률
    float critical;       //크리티컬 확률
    BigNumber fireDamage = 0;         //총기 데미지
    /// <summary>
    /// Added in percentage points to the critical threshold outside fever in GetShotType.
    /// </summary>
    BigNumber extraCriticalRate = 0;		// 추가 치명타 확률
	#region GetData

	/// <summary>
	/// Caches the singletons that InitGunner and the stat formulas read. An override that skips
	/// base.Awake would leave them null.
	/// </summary>
	protected virtual void Awake()
	{
		_configGame = ConfigGame.GetInstance;
		_player = Player.GetInstance;
		_gameManager = GameManager.GetInstance;
        _sound = SoundManager.GetInstance;
    }

	#endregion GetData

	#region 거너 정보 초기화

	/// <summary>
	/// Resets to a rookie at level 0, then overwrites everything from the save slot. Stats are
	/// recomputed before the model is built, because GunnerGradeUp and Resurrection both rely on
	/// them.
	/// </summary>
	public void InitGunner()
    {
        isGodmode = false;

        level = 0;
        grade = en_gunnersGrade.rookie;
        grade_sub = 0;
        status = en_gunnerStatus.groggy;
        feverCritical = _configGame.initFeverCirtical;
        isFeverTime = false;

        // grade was just set to rookie, so the save slot is chosen by the rookie entry's gunner
        // type before the saved grade replaces it.
        var data = _gameManager.loadObject.gunnerData.gunnerSaveArr[(int)gunnerBaseStats[(int)grade].gunnertype];
        grade = data.grade;
        grade_sub = data.grade_sub;
		level = data.level;

        level_Stats = data.level_Stats;
        level_damage = data.level_damage;
        level_healthPoint = data.level_healthPoint;
        level_reloadTime = data.level_reloadTime;
        level_shotInterval = data.level_shotInterval;
        level_splashArea = data.level_splashArea;
        level_rounds = data.level_rounds;
        level_accuracy = data.level_accuracy;
        level_criticalDMG = data.level_criticalDMG;

        // The saved HP is rebuilt from its text form rather than assigned directly.
        currentHealthPoint = (BigNumber)data.currentHealthPoint.ToString();
        current_ammo = data.current_ammo;
        current_feverGage = data.current_feverGage;

        // Recomputing stats keeps the loaded HP (see Calculation_HealthPoint); Resurrection fills it,
        // and a gunner saved alive then gets its saved HP back.
        InitThisGunnerCurrentInfo();

        // Spawns the model for the loaded grade. This must run before Resurrection, which reads
        // gunnerTransform and gunnerModel.
        GunnerGradeUp();
        if (level <= 0)
        {
            gunnerUI.SetVisibleGunnerUI(false);
            gunnerModel.SetActive(false);
        }
        else
        {
            BigNumber savedHP = currentHealthPoint;
            Resurrection();
            if (savedHP > 0)
            {
                currentHealthPoint = savedHP;
                UpdateUI_HP();
            }
        }

        // Looked up by object name on every init. If no object named Sprite_Hit exists,
        // GetComponent is called on null and throws.
        hitTween = GameObject.Find("Sprite_Hit").GetComponent<TweenAlpha>();
    }

    /// <summary>
    /// Zeroes all upgrade levels and recomputes through UpdateStats. That path has no
    /// Calculation_Range, so range keeps its current value.
    /// </summary>
    public void InitStats()
    {
        level_Stats = level_damage = level_healthPoint = level_reloadTime = level_shotInterval
                    = level_splashArea = level_rounds = level_accuracy = level_criticalDMG = 0;

        UpdateStats();
    }
    /// <summary>
    /// Damage must come before criticalDMG, because criticalDamage is derived from
    /// finalAttackPoint.
    /// </summary>
    void UpdateStats()
    {
        Calculation_Damage();
        Calculation_HealthPoint();
        Calculation_ReloadTime();
        Calculation_ShotInterval();
        Calculation_SplashArea();
        Calculation_Rounds();
        Calculation_accuracy();
        Calculation_criticalDMG();
    }

    /// <summary>
    /// Raises grade_sub by one up to GRADESUBMASTERLEVEL. At 6, 12, 18 and so on, it also raises
    /// grade one step, up to GRADEMASTERLEVEL, and rebuilds the model. For example, a rookie moving
    /// from grade_sub 5 to 6 is promoted.
    /// </summary>
    public void EvolutionGunner()
    {
        if (grade_sub < _configGame.GRADESUBMASTERLEVEL)
        {
            grade_sub++;
            InitThisGunnerCurrentInfo();

            // Stats are recomputed a second time after promotion because every base value is read
            // from the new grade's entry.
            if (grade_sub != 0 && grade_sub % 6 == 0 && grade < _configGame.GRADEMASTERLEVEL)
            {
                grade = (en_gunnersGrade)((int)grade + 1);
                GunnerGradeUp();
                InitThisGunnerCurrentInfo();
			}
        }
    }

    //거너 등급 교체
    void GunnerGradeUp()
    {
        // Unity destroys the old model at the end of the frame, and the new one is created in the
        // same call.
        Destroy(gunnerModel);

        // The prefab is loaded from Resources by gunner type name plus grade number. A missing
        // prefab makes Resources.Load return null, which Instantiate rejects.
        gunnerModel =
            Instantiate(
                Resources.Load("3DModelPrefab/Gunner/" + gunnerBaseStats[(int)grade].gunnertype.ToString() +
                               (int)grade + "_prefab") as GameObject);
        gunnerModel.transform.parent = transform;
        gunnerModel.transform.localPosition = Vector3.zero;
        gunnerTransform = gunnerModel.GetComponent<Transform>();
        gunnerAnim = gunnerModel.GetComponent<Animation>();
        // The evolution effect and sound play only for a summoned gunner. A level-0 gunner gets a
        // hidden model at the end.
        if (level >= 1)
        {
            EffectPool.GetInstance.ShowResurectionEff(gunnerTransform.position);
			_sound.PlaySFX(en_effectSound.gunner_evolution);
		}

        // Subclass hook that runs after every model swap, so it can bind to parts of the new
        // model.
        ObjectLink();

        if (level <= 0)
        {
            gunnerModel.SetActive(false);
        }
    }

    // call after loading model
    public virtual void ObjectLink()
    {
    }

    //거너 살아나기
    public void Resurrection()
    {
        // During game over this returns at once and leaves the gunner as it is.
        if (_player.status == en_gameStatus.gameover) return;
        gunnerUI.StopAllCoroutines();
        gunnerUI.InitUI();
        EffectPool.GetInstance.ShowResurectionEff(gunnerTransform.position);
        _sound.PlaySFX(en_effectSound.se_gunner_spawn);
        gunnerTomb.SetActive(false);
        gunnerModel.SetActive(true);
        // The idle facing is toward the zombie controller's transform, as it is in OpenFire when
        // no target remains.
        gunnerTransform.LookAt(ZombieController.GetInstance.transform);
        // Stats are recomputed first because the next line copies maxHealthPoint into the current
        // HP.
        InitThisGunnerCurrentInfo();
        currentHealthPoint = maxHealthPoint;
        current_ammo = maxAmmo;
        gunnerUI.SetFeverSprite(current_feverGage * 0.1f);
        gunnerUI.SetVisibleGunnerUI(true);
        gunnerUI.SetHPSprite(1);
        gunnerUI.SetAmmoLabel(current_ammo, maxAmmo);
        status = en_gunnerStatus.idle;
        AnimationGunner(status);
        // Cancels any existing invoke and stops the name-started OpenFire before restarting them,
        // so repeated resurrections do not stack searches or fire loops.
        CancelInvoke("SearchTarget");
        InvokeRepeating("SearchTarget", 0f, 1f);
        StopCoroutine("OpenFire");
        StartCoroutine("OpenFire");
        StartCoroutine("RecoveryHP");
        // Tells the zombie controller to refresh targets once this gunner is active again.
        ZombieController.GetInstance.RefreshTarget();

        gunnerUI.StartCoroutine(gunnerUI.ShowBubble(BubbleKey.GetGunnerBubbleKey(gunnerBaseStats[(int) grade].gunnertype)));
    }

    /// <summary>
    /// Clears fever, reload and combat loops as Death does, but hides the tomb instead of showing
    /// it. A DoctorDan then goes straight through Resurrection.
    /// </summary>
    public void Rebirth()
    {
        // DoctorDan restarts at level 1 and revives; every other type restarts at level 0 and stays
        // hidden.
        if (gunnerBaseStats[(int)grade].gunnertype == en_gunners.DoctorDan)
        {
            level = 1;
        }
        else
        {
            level = 0;
        }
        InitThisGunnerCurrentInfo();
        FeverCancel();
        CancelInvoke("ReloadAnim");
        status = en_gunnerStatus.groggy;
        CancelInvoke("SearchTarget");
        StopCoroutine("OpenFire");
        StopCoroutine("Reload");
        StopCoroutine("RecoveryHP");
        gunnerUI.StopAllCoroutines();
        gunnerUI.InitUI();
        // Turns off the subclass fire effect so that no muzzle effect stays visible on the hidden
        // model.
        FireEffect(false);
        gunnerTomb.SetActive(false);
        gunnerModel.SetActive(false);
        if (level <= 0)
        {
            gunnerUI.SetVisibleGunnerUI(false);
            gunnerModel.SetActive(false);
        }
        else
        {
            Resurrection();
        }
    }


	#endregion

	//체력 회복
	IEnumerator RecoveryHP()
    {
        // Restores 1 percent of max HP per second while the gunner is not groggy, clamped at the
        // max. For example, with max 500 each tick adds 5, and 498 becomes 500. The bar is
        // refreshed on every tick either way.
        while (true)
        {
			if(status != en_gunnerStatus.groggy && currentHealthPoint <= maxHealthPoint)
            {
                BigNumber hpValue = maxHealthPoint / 100f;

                if (currentHealthPoint + hpValue > maxHealthPoint)
                    currentHealthPoint = maxHealthPoint;
                else
                    currentHealthPoint += hpValue;
            }
            UpdateUI_HP();
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Only a full gauge of 10 starts fever, for 10 seconds before any food bonus. A lower gauge
    /// does nothing.
    /// </summary>
    public virtual void OnTouchGunner()
    {
        if (current_feverGage >= 10f)
        {
            StartCoroutine(gunnerUI.FeverGageColorChange());
            Fever(10f);
		}
    }

    #region 거너 공격 프로세스
    //타겟 찾기
    public void SearchTarget()
    {
        // Picks the nearest zombie by squared distance so the scan needs no square root per
        // zombie. One root is taken at the end for the range check.
        List<Transform> zombies = ZombieController.GetInstance.ListStageZombies;

        for (int i = 0; i < zombies.Count; i++)
        {
            if (i == 0)
            {
                closeDistance = (zombies[i].position - gunnerTransform.position).sqrMagnitude;
                target = zombies[i];
                targetZombieCompo = target.GetComponent<Zombie>();
            }
            else
            {
                if ((zombies[i].position - gunnerTransform.position).sqrMagnitude < closeDistance)
                {
                    closeDistance = (zombies[i].position - gunnerTransform.position).sqrMagnitude;
                    target = zombies[i];
                    targetZombieCompo = target.GetComponent<Zombie>();
                }
            }
        }

        closeDistance = (float)Math.Sqrt(closeDistance);
        // A nearest zombie beyond range clears the target, and OpenFire then drops to idle on its
        // next frame.
        if (range < closeDistance)
        {
            target = null;
            targetZombieCompo = null;
        }
    }

    // 발사!
    public IEnumerator OpenFire()
    {
        // Loops for the gunner's whole life and yields at least once per pass. After a shot it
        // waits the shot or fever interval, or the whole Reload coroutine when the magazine is
        // empty.
        while (true)
        {
            if (target != null)	//타겟이 있을때
            {
                // A dead target is cleared, and SearchTarget is restarted with zero delay so a new
                // target is found at once instead of up to a second later.
                if (targetZombieCompo.zombieState != en_zombieAnimation.die)
                {
                    gunnerTransform.LookAt(target.position + gunnerBaseStats[(int)grade].base_targetPosOffset);
                    status = en_gunnerStatus.attack;
                    AnimationGunner(status);	//attack
                    FireEffect(true);		//이펙트 호출

                    // Fever shots do not use ammo, so a reload can only start outside fever.
                    if (!isFeverTime)
                    {
                        current_ammo--;
                        gunnerUI.SetAmmoLabel(current_ammo, maxAmmo);

                    }
                    _sound.PlaySFX(fireSound);

                    // Splash shots wait the bullet flight time, then damage every zombie-tagged
                    // collider in a sphere around the aim point.
                    if (splashArea > 0f)
                    {
                        // The position is captured before the flight-time wait, so the blast lands
                        // where the zombie was when the shot was fired.
                        Vector3 bazukaTargetPosition = target.position; //single target only
                        yield return new WaitForSeconds(gunnerBaseStats[(int)grade].base_bulletFlyTime);
                        Collider[] hitColliders = Physics.OverlapSphere(bazukaTargetPosition, splashArea);
                        // Damage is split evenly among the zombies in the sphere.
                        int hitZombies = 0;
                        for (int i = 0; i < hitColliders.Length; i++)
                            if (hitColliders[i].CompareTag("zombie")) hitZombies++;
                        // Example: with 3 zombies in the sphere and finalAttackPoint 300, each
                        // zombie receives 100, or a third of criticalDamage on a critical roll.
                        BigNumber divDamgage = (1f / hitZombies) * finalAttackPoint;
                        BigNumber divDamgageCritical = (1f / hitZombies) * criticalDamage;

                        if (isFeverTime)
                        {
                            divDamgage *= feverDamagePercent;
                            divDamgageCritical *= feverDamagePercent;
                        }

						for (int i = 0; i < hitColliders.Length; i++)
						{
							if (hitColliders[i].CompareTag("zombie"))
							{
								// Each hit zombie gets its own roll, passed with its damage.
								shotType = GetShotType();
								hitColliders[i].GetComponent<Zombie>().UnderAttackZombie(this, shotType == en_shotType.cirticalShot ? divDamgageCritical : divDamgage, shotType);
							}
						}
					}
                    else
                    {
                        shotType = GetShotType();
                        // A miss still passes finalAttackPoint, and only the shotType argument
                        // tells UnderAttackZombie that the shot missed.
                        fireDamage = (shotType == en_shotType.cirticalShot ? criticalDamage : finalAttackPoint);

                        if (isFeverTime)
                        {
                            fireDamage *= feverDamagePercent;
                        }

                        targetZombieCompo.UnderAttackZombie(this, fireDamage, shotType);
                    }
                    // Called after every shot, but it adds charge only outside fever.
                    feverCharge();
                    // An empty magazine suspends this loop until Reload finishes, so firing
                    // resumes with a full magazine.
                    if (current_ammo <= 0)
                    {
                        FireEffect(false);
                        yield return StartCoroutine("Reload");
                    }
                    else
                    {
						if (isFeverTime)
							yield return waitForFever;
						else
							yield return waitForShot;
					}

				}
                else if (targetZombieCompo.zombieState == en_zombieAnimation.die)
                {
                    target = null;
                    targetZombieCompo = null;
                    CancelInvoke("SearchTarget");
                    InvokeRepeating("SearchTarget", 0f, 1f);
                }
            }
            else if (status != en_gunnerStatus.idle)	//목표가 없을때
            {
                FireEffect(false);
                status = en_gunnerStatus.idle;
                AnimationGunner(status);
                gunnerTransform.LookAt(ZombieController.GetInstance.transform);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Draws a roll from 0 to 100. With accuracy 90, missShot is 10 and critical is 15, so a roll
    /// under 15 plus extraCriticalRate is critical, a roll above 90 misses, and anything else is
    /// normal. During fever the critical threshold is feverCritical alone.
    /// </summary>
    private en_shotType GetShotType()
    {
        randShot = Random.Range(0f, 100f);
        missShot = 100f - accuracy;
        // Accuracy below 75 makes this threshold negative, so no critical hits happen outside
        // fever unless extraCriticalRate covers the gap.
        critical = 25f - missShot;

        // 샷 타입 계산 (만약 치명타 상태라면 치명타율 증가)
        if ((BigNumber)randShot < (isFeverTime ? (BigNumber)feverCritical : (BigNumber)critical + extraCriticalRate))
            return en_shotType.cirticalShot;
        else if (randShot > 100f - missShot)
            return en_shotType.missShot;
        else
            return en_shotType.nomalShot;
    }

    //발사되는 순간마다 피버 충전
    void feverCharge()
    {
        // Adds the grade's coefficient_frenzy per shot, with each Curry adding 20 percent. For
        // example, 0.5 with two Curry gives 0.5 × 1.4 = 0.7.
        if (!isFeverTime)
        {
            if (Player.GetInstance.zwCount.ContainsKey(en_zwFoods.Curry.ToString()))
            {
                int currynum = Player.GetInstance.zwCount[en_zwFoods.Curry.ToString()];
                current_feverGage += gunnerBaseStats[(int)grade].coefficient_frenzy * (1f + 0.2f * currynum);
            }
            else
            {
                current_feverGage += gunnerBaseStats[(int)grade].coefficient_frenzy;
            }

            // Clamped so the gauge never passes the full value that OnTouchGunner checks for.
            if (current_feverGage >= 10f)
                current_feverGage = 10f;

            gunnerUI.SetFeverSprite(current_feverGage * 0.1f);
        }
    }

    //공격 받을시 체력을 깎는다
    public void UnderAttack(BigNumber damage, Zombie zombieCompo)
    {
        // A hit during shield, time travel, god mode or while inactive is ignored entirely, and
        // the hit flash does not play either.
        if (_player.isShildON || _player.isTimeTravel || !gameObject.activeInHierarchy || isGodmode)
            return;

        hitTween.ResetToBeginning();
        hitTween.PlayForward();

        try
        {
            // A groggy gunner loses no HP, but the flash still plays and the stage is still
            // flagged as hit.
            if(status != en_gunnerStatus.groggy)
            {
                currentHealthPoint -= damage;
                if (currentHealthPoint <= 0)
                {
                    Death(zombieCompo);
                }
                else
                {
                    UpdateUI_HP();
                }
            }
        }
        catch (Exception)
        {
            throw;
        }

        StageController.GetInstance.isHitDay = true;
	}

    /// <summary>
    /// Walks the thresholds from the top and shows one percent more than the highest threshold the
    /// HP exceeds. For example, with max 1000 and HP 455, i is 45 and the bar shows 0.46. HP of
    /// zero or less matches nothing and leaves the bar unchanged.
    /// </summary>
    public void UpdateUI_HP()
    {
        for (int i = hpGageArr.Length - 1; i >= 0; i--)
        {
            if (currentHealthPoint > hpGageArr[i])
            {
                gunnerUI.SetHPSprite((i + 1) * 0.01f);
                break;
            }
        }
    }

    /// <summary>
    /// Stops every invoke and coroutine that Resurrection started and shows the tomb. It then
    /// reports the death to the player, which decides whether the resurrection countdown runs.
    /// </summary>
    void Death(Zombie zombieCompo)
    {
        CancelInvoke("ReloadAnim");
        status = en_gunnerStatus.groggy;

        //애니메이션 두번 죽는거 방지
        float currentFever = current_feverGage;
        FeverCancel();
        current_feverGage = currentFever;
        gunnerUI.SetFeverSprite(current_feverGage * 0.1f);   //피버게이지 UI 업데이트

        CancelInvoke("SearchTarget");
        StopCoroutine("OpenFire");
        StopCoroutine("Reload");
        StopCoroutine("RecoveryHP");
        gunnerUI.StopAllCoroutines();
        gunnerUI.InitUI();
        FireEffect(false);
        gunnerTomb.SetActive(true);

        // The model stays visible for 0.8 seconds after the tomb appears, then HideGunnerObj
        // disables it.
        Invoke("HideGunnerObj", 0.8f);

        target = null;

        // When _player.GunnerDie returns false, the UI starts its resurrection coroutine for this
        // gunner type.
        if (!_player.GunnerDie(gunnerBaseStats[(int)grade].gunnertype, zombieCompo))
        {
            StartCoroutine(gunnerUI.ResurrectionUI(gunnerBaseStats[(int)grade].gunnertype));
        }
    }

    void HideGunnerObj()
    {
        gunnerModel.SetActive(false);
    }


    /// <summary>
    /// Subclass hook for each gunner's fire visuals. The base version does nothing.
    /// </summary>
    protected virtual void FireEffect(bool isFire)    //거너별 공격효과
    {

    }
    //재장전
    public IEnumerator Reload()
    {
        // Waits one attack clip so the last shot's animation finishes, then waits reloadTime
        // before refilling. Because it is started by name, Fever, Death and Rebirth can stop it.
        yield return new WaitForSeconds(gunnerAnim["attack"].length);
        _sound.PlaySFX(en_effectSound.se_gunner_reload);
        ReloadLoopAnim();
        yield return new WaitForSeconds(reloadTime);
        current_ammo = maxAmmo;
        gunnerUI.SetAmmoLabel(current_ammo, maxAmmo);

        // Counts a full magazine of shots for the achievement on each completed reload.
        AchievementsManager.GetInstance.AddCount(en_achievememtId.shotCount, maxAmmo);
    }

    /// <summary>
    /// Shows the reload timer and speech bubble, plays the looping reload clip, and schedules the
    /// reload-finish clip.
    /// </summary>
    public void ReloadLoopAnim()
    {
        gunnerUI.StartCoroutine(gunnerUI.ShowReload(reloadTime));
        gunnerUI.StartCoroutine(gunnerUI.ShowBubble(BubbleKey.GetGunnerBubbleKey(gunnerBaseStats[(int) grade].gunnertype)));
        status = en_gunnerStatus.reloadLoop;
        AnimationGunner(status);
        // At half speed a clip plays twice its length. For example, with reloadTime 3 and a
        // 1-second reload clip, the finish clip starts after 3 − 2 = 1 second.
        gunnerAnim["reloadLoop"].speed = 0.5f;
        gunnerAnim["reload"].speed = 0.5f;
        // Switches to the reload-finish clip so that it ends as reloadTime ends. If the clip's
        // play time is longer than reloadTime, the delay is negative.
        Invoke("ReloadAnim", reloadTime - gunnerAnim["reload"].length / gunnerAnim["reload"].speed);
    }
    /// <summary>
    /// Called by Invoke from ReloadLoopAnim, and cancelled by name in Death and Rebirth.
    /// </summary>
    public void ReloadAnim()
    {
        status = en_gunnerStatus.reload;
        AnimationGunner(status);
    }
    #endregion



    #region 피버타임-필살기
    //피버타임
    public void Fever(float feverTime, bool enableDialog = true)
    {
        // Extends the fever time by 50 percent per CannedFood, so 10 seconds with two cans becomes
        // 20. iTween then moves the gauge from 1 to 0 over that time through FeverUpdate, and
        // calls FeverComplete at the end.
        EffectPool.GetInstance.ShowFeverEff(gunnerBaseStats[(int)grade].gunnertype, true);

        switch(gunnerBaseStats[(int)grade].gunnertype)
        {
            case en_gunners.DoctorDan:
                _sound.PlaySFX(en_effectSound.fever_dan);
                break;
            case en_gunners.LumberjackLarry:
                _sound.PlaySFX(en_effectSound.fever_larry);
                break;
            case en_gunners.FamerPhil:
                _sound.PlaySFX(en_effectSound.fever_phil);
                break;
            case en_gunners.CheerleaderChelsey:
                _sound.PlaySFX(en_effectSound.fever_chelsey);
                break;
            case en_gunners.BabyBen:
                _sound.PlaySFX(en_effectSound.fever_ben);
                break;
        }

        if (enableDialog)
			StartCoroutine(DialogManager.GetInstance.EnabledFrenzyDialog(gunnerBaseStats[(int)grade].gunnertype));

        //피버 시간 지속 증가
        if (Player.GetInstance.zwCount.ContainsKey(en_zwFoods.CannedFood.ToString()))
        {
            int cannedfoodnum = Player.GetInstance.zwCount[en_zwFoods.CannedFood.ToString()];
            feverTime *= (1f + 0.5f * cannedfoodnum);
        }

        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0,
                                                    "time", feverTime, "onupdate", "FeverUpdate",
                                                    "oncomplete", "FeverComplete",
                                                    "easetype", iTween.EaseType.linear));

        // Each Chicken multiplies the damage by 1.5 more, so one Chicken gives 3 times damage.
        feverDamagePercent = 2; //기본 피버타임 데미지 = 2배

        //치킨구이->피버시간 공격력 추가
        if (Player.GetInstance.zwCount.ContainsKey(en_zwFoods.Chicken.ToString()))
        {
            int chickennum = Player.GetInstance.zwCount[en_zwFoods.Chicken.ToString()];
            feverDamagePercent *= (1f + 0.5f * chickennum);
        }
        feverShotInterval = gunnerBaseStats[(int)grade].base_shotinterval;

        //콜라->발사간격 감소
        if (Player.GetInstance.zwCount.ContainsKey(en_zwFoods.Coke.ToString()))
        {
            int cokenum = Player.GetInstance.zwCount[en_zwFoods.Coke.ToString()];
            // Each Coke takes 15 percent off a halved base interval, and waitForFever halves it
            // again. For example, a base of 0.4 with one Coke gives a wait of 0.4 × 0.5 × 0.85 ×
            // 0.5 = 0.085 seconds, against 0.2 without Coke.
            feverShotInterval = feverShotInterval * 0.5f * (1f - 0.15f * cokenum);
        }

        waitForFever = new WaitForSeconds(feverShotInterval * 0.5f);

        // The flag is set before OpenFire restarts so the first fever shot already uses fever
        // damage and no ammo. Restarting also cuts short any wait or reload in progress.
        isFeverTime = true;
        StopCoroutine("OpenFire");
        StopCoroutine("Reload");
        current_ammo = maxAmmo;         // 리로드
        gunnerUI.SetAmmoLabel(current_ammo, maxAmmo);
        gunnerUI.HideRelaod();

        StartCoroutine("OpenFire");

        AchievementsManager.GetInstance.AddCount(en_achievememtId.feverCount, 1);
    }

    /// <summary>
    /// Receives the iTween value falling from 1 to 0 over the fever time.
    /// </summary>
    void FeverUpdate(float gage)
    {
        gunnerUI.SetFeverSprite(gage);
    }

    void InitFrenzyGage()
    {
    }

    /// <summary>
    /// Ends fever and zeroes the gauge. Death restores the gauge afterward when it calls this
    /// through FeverCancel.
    /// </summary>
    void FeverComplete()
    {
        EffectPool.GetInstance.ShowFeverEff(gunnerBaseStats[(int)grade].gunnertype, false);
        current_feverGage = 0f;
        isFeverTime = false;
        gunnerUI.isFever=false;
    }

    /// <summary>
    /// Stops this object's iTween first so that the tween's own oncomplete cannot call
    /// FeverComplete again later.
    /// </summary>
    public void FeverCancel()
    {
        // 강제로 피버타임을 종료할 때.
        iTween.Stop(gameObject);
        FeverComplete();
    }

    /// <summary>
    /// Makes zombie-tagged colliders within 3 units immortal, stops their movement, and pushes them
    /// 1 unit back along z. After one second it makes them mortal and restarts their movement.
    /// </summary>
    IEnumerator FeverKnockback()
    {
        Collider[] hitColliders = Physics.OverlapSphere(gunnerTransform.position, 3f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].CompareTag("zombie") && hitColliders[i] != null)
            {
                hitColliders[i].GetComponent<Zombie>().isImmortal = true;
                iTween.Stop(hitColliders[i].GetComponent<Zombie>().gameObject);
                hitColliders[i].GetComponent<Zombie>().CancelInvoke("MoveZombie");
                iTween.MoveBy(hitColliders[i].gameObject, iTween.Hash("z", -1));
            }
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].CompareTag("zombie") && hitColliders[i] != null)
            {
                hitColliders[i].GetComponent<Zombie>().isImmortal = false;
                hitColliders[i].GetComponent<Zombie>().MoveZombie();
            }
        }
    }
    #endregion

    /// <summary>
    /// Plays the clip named exactly like the status enum member, so every status except groggy
    /// needs a clip of that name on gunnerAnim.
    /// </summary>
    protected virtual void AnimationGunner(en_gunnerStatus anim)
    {
        if (anim.ToString().Equals("groggy"))
            return;

        gunnerAnim.Stop();
        gunnerAnim.Play(anim.ToString());
    }

    #region 레벨업
    //거너 레벨업
    public void GunnerLevelUP(int levelUp)
    {
        // Adds the levels and recomputes stats. The first summon, with the model hidden and level
        // now 1, records achievements and revives the gunner.
        this.level += levelUp;
        Calculation_Damage();
        // Saved before the recompute so the HP gain can be added on a later level-up.
        BigNumber prevMaxHp = maxHealthPoint;
        Calculation_HealthPoint();
        InitThisGunnerCurrentInfo();

        if (!gunnerModel.activeSelf && level == 1)
        {
            currentHealthPoint = maxHealthPoint;

            switch (gunnerBaseStats[(int)grade].gunnertype)
            {
                case en_gunners.DoctorDan:
                    GameServiceManager.GetInstance.SetAchievement(GameServiceManager.en_achievement.SummonDrdan);
					break;
				case en_gunners.LumberjackLarry:
					GameServiceManager.GetInstance.SetAchievement(GameServiceManager.en_achievement.SummonLumberjackLarry);
					break;
				case en_gunners.FamerPhil:
					GameServiceManager.GetInstance.SetAchievement(GameServiceManager.en_achievement.SummonFarmerPhil);
					break;
				case en_gunners.CheerleaderChelsey:
					GameServiceManager.GetInstance.SetAchievement(GameServiceManager.en_achievement.SummonCheerleaderChelsey);
					break;
				case en_gunners.BabyBen:
					GameServiceManager.GetInstance.SetAchievement(GameServiceManager.en_achievement.SummonBabyBen);
					break;
			}

            // Records the summon once per gunner type name in the stage's achievement dictionary.
            if (!StageController.GetInstance.achievement.ContainsKey(gunnerBaseStats[(int)grade].gunnertype.ToString()))
            {
                StageController.GetInstance.achievement.Add(gunnerBaseStats[(int)grade].gunnertype.ToString(), true);
            }

            Resurrection();
        }
        else
        {
            // On later level-ups, the recompute keeps current HP. This then adds the max-HP gain and
            // clamps the result at the max.
            currentHealthPoint += maxHealthPoint - prevMaxHp;
            if (currentHealthPoint > maxHealthPoint)
                currentHealthPoint = maxHealthPoint;
        }

        EffectPool.GetInstance.ShowLevelUpEff(gunnerTransform.position);
    }

    //거너 통계업그레이드
    public void GunnerStatsLevelUP()
    {
        // Charges the price at the current level_Stats before raising it, so the first upgrade
        // costs 50.
        _sound.PlaySFX(en_effectSound.gunUpgrade);
        _player.UseZombieBrain(GetStatsUpgradePrice());
        level_Stats++;
        UpdateStats();
    }
    /// <summary>
    /// Rounds 50 × 1.4^level_Stats. Levels 0 to 3 cost 50, 70, 98 and 137.
    /// </summary>
    public BigNumber GetStatsUpgradePrice()
    {
        return Mathf.Round(50f * Mathf.Pow(1.4f, level_Stats));  //지수함수 증가
    }
    #endregion
    #region 거너 정보 갱신
    /// <summary>
    /// Full recompute from the grade table. Damage comes before criticalDMG because the critical
    /// damage multiplies finalAttackPoint.
    /// </summary>
    public void InitThisGunnerCurrentInfo()
    {
        Calculation_Damage();
        Calculation_HealthPoint();
        Calculation_Range();
        Calculation_ReloadTime();
        Calculation_ShotInterval();
        Calculation_SplashArea();
        Calculation_Rounds();
        Calculation_accuracy();
        Calculation_criticalDMG();
    }
    /// <summary>
    /// The coefficient is the base plus 0.003 × ln(level_Stats + 1)². At level_Stats 9 that adds
    /// about 0.0159, and at 0 it adds nothing. Attack is base × coefficient^(level − 1) plus the
    /// grade_sub extra, so level 1 gives the base plus the extra.
    /// </summary>
    void Calculation_Damage()
    {
        BigNumber pow = 1.4;
        BigNumber finalCoefficient = gunnerBaseStats[(int)grade].coefficient_attackpoint + (Mathf.Pow(Mathf.Log(level_Stats + 1f), 2f) * 0.003);
        extraAttackPoint = (BigNumber)(5 * pow.Pow(GUNNEREXTRAATTACKVALUE[grade_sub] - 1f) * 40 * 0.001f * gunnerBaseStats[0].base_shotinterval).ToIntString();     //총기 등급에 따른 추가 공격력

        finalAttackPoint = gunnerBaseStats[(int)grade].base_attackpoint * (finalCoefficient.Pow(level - 1)) + extraAttackPoint;

        extraNextAttackPoint = (BigNumber)(5 * pow.Pow(GUNNEREXTRAATTACKVALUE[grade_sub]-1f) * 40 * 0.001f * gunnerBaseStats[0].base_shotinterval).ToIntString();     //다음 등급에 따른 추가 공격력

        nextAttackPoint = gunnerBaseStats[(int)grade].base_attackpoint * (finalCoefficient.Pow(level)) + extraNextAttackPoint;  
    }

    //추가 공격력 가져오기
    public BigNumber GetThisGradeExtraDamage()
    {
        // Uses the table value at grade × 6, the grade_sub step where this grade was reached, so
        // grade must stay at 4 or below to index the 30 entries. Rookie returns 0.
        BigNumber pow = 1.4;
        if ((int)grade > 0)
            return (5 * pow.Pow(GUNNEREXTRAATTACKVALUE[(int)grade*6] - 1f) * 40 * 0.001f * gunnerBaseStats[0].base_shotinterval);

        return 0;
    }

    //통계 업그레이드로 증가하는 데미지 비용
    public BigNumber GetThisGunGrowth()
    {
        // Example: a coefficient of 1.12 at level_Stats 9 becomes about 1.1359, which gives about
        // 35.9. With no upgrades the result is 1.
        if (level_Stats <= 0)
            return 1;

        // Per-mille excess of the upgraded coefficient (as Calculation_Damage computes it) over 1.1.
        return ((gunnerBaseStats[(int)grade].coefficient_attackpoint + (Mathf.Pow(Mathf.Log(level_Stats + 1f), 2f) * 0.003)) - (BigNumber)1.1f) * 1000;
    }


    void Calculation_HealthPoint()
    {
        // Max HP is the base plus 20 per grade_sub, with 10 percent more per Pill. For example, a
        // base of 500 at grade_sub 3 gives 560, and two Pills raise that to 672.
        maxHealthPoint = (BigNumber)(gunnerBaseStats[(int)grade].base_healthpoint + (grade_sub * 20));

        if (Player.GetInstance.zwCount.ContainsKey(en_zwMedicines.Pill.ToString()))
        {
            int pillnum = Player.GetInstance.zwCount[en_zwMedicines.Pill.ToString()];
            maxHealthPoint *= (1f + 0.1f * pillnum);
        }

        // Rebuilt on every recompute so the bar thresholds follow the new max HP, with entry 0
        // equal to zero.
        hpGageArr = new BigNumber[100];
        for (int i = hpGageArr.Length - 1; i >= 0; i--) // 체력 업데이트에 필요한 hpArr을 maxHp 기반으로 생성
        {
            hpGageArr[i] = maxHealthPoint * 0.01f * i;
        }
    }
    void Calculation_ReloadTime()
    {
        reloadTime = gunnerBaseStats[(int)grade].base_reloadtime;
    }
    void Calculation_ShotInterval()
    {
        this.shotInterval = gunnerBaseStats[(int)grade].base_shotinterval;
    }
    void Calculation_SplashArea()
    {
        // Grows from 1 times the base at level 0 toward 3 times. Level 1 gives 1.2 times, and
        // level 10 gives about 2.3 times.
        splashArea = gunnerBaseStats[(int)grade].base_splasharea * (3f - 2f * Mathf.Pow(0.9f, level_splashArea));
    }
    void Calculation_Rounds()
    {
        // The cast drops any fractional part of the base ammo.
        maxAmmo = (int)(gunnerBaseStats[(int)grade].base_maxammo);
    }
    void Calculation_accuracy()
    {
        accuracy = gunnerBaseStats[(int)grade].base_accuracy;
    }
    /// <summary>
    /// Must run after finalAttackPoint changes, because the critical damage is a multiple of it.
    /// </summary>
    public void Calculation_criticalDMG()
    {
        criticalDamage = finalAttackPoint * gunnerBaseStats[(int)grade].base_criticalDMG;
    }
    /// <summary>
    /// Compared in SearchTarget against the true distance after its square root, not the squared
    /// one.
    /// </summary>
    void Calculation_Range()
    {
        range = gunnerBaseStats[(int)grade].base_range;
    }
    #endregion

}
