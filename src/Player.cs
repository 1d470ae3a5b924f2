/*
 * Holds the player's resources, upgrade levels and collection bit flags as one scene singleton,
 * and drives the game-over, stage-reset, training-mode and time-travel flows. Awake fills every
 * value from ConfigGame defaults, and SetLoadData_Player later overwrites them from the loaded
 * save. SetLoadData_Player also wires up the top and bottom UI and initializes gunners and skills,
 * so any method that touches topUI or the gold label needs it to have run first. The Add and Use
 * methods change one balance each, and some of them raise a notice on the top UI. GetNumberFormat
 * turns large BigNumbers into short strings with a unit suffix for display.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using BigNumbers;

/// <summary>
/// 게임 플레이어.
/// </summary>
public class Player : Singleton<Player>
{
	/// <summary>
	/// AddDNA and UpdateZombieLibrary-related checks index this list by casting en_gunners, so
	/// element i must be the gunner whose enum value is i.
	/// </summary>
	public List<Gunner> listGunner;
	/// <summary>
	/// Awake fills this list in a fixed order, and SkillLevelUP indexes it by casting en_skill, so
	/// that order must match the enum values.
	/// </summary>
	public List<Skill> listSkill;
	public GameStartReward rewardCompo;
	// 게임 종료 시간
	public long gameExitTime;
	// 게임 상태
	public en_gameStatus status;
	// 룬 스킬 레벨
	public int maxManaLevel;
	/// <summary>
	/// These levels, together with maxManaLevel, start at configGame.initRuneLevel, are raised by
	/// RuneSkillLevelUP and go back to the initial level in Rebirth.
	/// </summary>
	public int manaRecoveryLevel;
	public int dragSkillCoolLevel;
	public int touchSkillCoolLevel;
	public int skillDurationLevel;
	#region 자원

	// 합체건 골드 코인 라벨.
	private UILabel label_Gold;
	// 합체건 골드 코인 스케일 효과.
	private TweenScale goldScale;
	// 합체건 골드 코인 UI 아래 산탄연출.
	private ParticleSystem coinLight;

	// 골드
	public BigNumber gold;
	// 다이아몬드
	public BigNumber diamond;
	// 좀비 브레인
	public BigNumber zombieBrain;
	// 건너별 DNA
	public BigNumber[] gunnerDNA;
	// 스킬 포인트
	public BigNumber skillPoint;
	// 마법 부여 포인트
	public BigNumber runePoint;
	// 마나 포션
	public BigNumber manaPotion;
	// 청소권
	public BigNumber clearTicket;
	// 일반 긁는 티켓
	public BigNumber normalScratchCard;
	// 일반 긁는 티켓 사용 카운트
	public BigNumber normalScratchCardUseCount;
	// 프리미엄 긁는 티켓
	public BigNumber premiumScratchCard;
	// 프리미엄 긁는 티켓 사용 카운트
	public BigNumber premiumScratchCardUseCount;
    // 코드 쿠폰
    public string couponCode;
	// 모인 금색 좀비 퍼즐 조각
	public en_goldZombie goldZombieCollection;
	// 모인 의류 아이템 퍼즐 조각
	public en_zwCloths zwCloths;
	// 모인 액세서리 아이템 퍼즐 조각
	public en_zwAccessorys zwAccessorys;
	// 모인 전자제품 아이템 퍼즐 조각
	public en_zwElectronics zwElectronics;
	// 모인 생활용품 아이템 퍼즐 조각
	public en_zwHousehold zwHousehold;
	// 모인 의약품 아이템 퍼즐 조각
	public en_zwMedicines zwMedicines;
	// 모인 식품 아이템 퍼즐 조각
	public en_zwFoods zwFoods;
	// 모은 좀비 웨어 아이템
	public Dictionary<string, int> zwCount;
	// 습득 가능 좀비웨어
	public List<ZombieWareInfo> zwCandidate;
	// 방금 습득한 좀비웨어 모음
	public List<string> zwNotiList;
	// 모인 일반 양산형 좀비
	public en_boyZombie zlBoyZombie;
	// 모인 일반 걸 좀비
	public en_girlZombie zlGirlZombie;
	// 모인 일반 개 좀비
	public en_dogZombie zlDogZombie;
	// 모인 일반 의사 좀비
	public en_doctorZombie zlDoctorZombie;
	// 모인 일반 미친 좀비
	public en_crazyZombie zlCrazyZombie;
	// 모인 일반 배고픈 좀비
	public en_hungryZombie zlHungryZombie;
	// 모인 일반 펀치 좀비
	public en_boxerZombie zlBoxerZombie;
	// 모인 일반 자이언트 좀비
	public en_giantZombie zlGiantZombie;
	// 모인 일반 곱사등이 좀비
	public en_hunchbackZombie zlHunchbackZombie;
	// 모인 다이아 양산형 좀비
	public en_boyZombie zlBoyZombieDia;
	// 모인 다이아 걸 좀비
	public en_girlZombie zlGirlZombieDia;
	// 모인 다이아 개 좀비
	public en_dogZombie zlDogZombieDia;
	// 모인 다이아 의사 좀비
	public en_doctorZombie zlDoctorZombieDia;
	// 모인 다이아 미친 좀비
	public en_crazyZombie zlCrazyZombieDia;
	// 모인 다이아 배고픈 좀비
	public en_hungryZombie zlHungryZombieDia;
	// 모인 다이아 펀치 좀비
	public en_boxerZombie zlBoxerZombieDia;
	// 모인 다이아 자이언트 좀비
	public en_giantZombie zlGiantZombieDia;
	// 모인 다이아 곱사등이 좀비
	public en_hunchbackZombie zlHunchbackZombieDia;

	// 마지막 보상 day
	public int lastGetCompensationDay;
	// 방패 상태
	public bool isShildON;
	// 타임 트래블 여부
	public bool isTimeTravel;
	#endregion

	/// <summary>
	/// bottomUI and topUI stay null until InitLabels runs, so AddZombieBrain, AddDNA, the scratch
	/// card methods and the training flows can only be used after SetLoadData_Player.
	/// </summary>
	private BottomUIController bottomUI;
	private TopUIController topUI;
	public CharacterTabTitle characterTabTitle;
	private StageController stageCtrl;


	/// <summary>
	/// Seeds every field with ConfigGame defaults before any save data exists. The skills are
	/// looked up with GetComponent, so each one must sit on this same GameObject to get a usable
	/// entry in listSkill.
	/// </summary>
	void Awake()
	{
		configGame = Singleton<ConfigGame>.GetInstance;
		gameUtil = Singleton<GameUtil>.GetInstance;
		stageCtrl = Singleton<StageController>.GetInstance;

		listSkill = new List<Skill>();
		// Element i here must be the skill whose en_skill value is i, because SkillLevelUP indexes
		// the list by that value.
		listSkill.Add (GetComponent<DragSkill_Fire>()); //스킬1
		listSkill.Add (GetComponent<DragSkill_Ice>()); //스킬2
		listSkill.Add (GetComponent<DragSkill_Mine>()); //스킬3
		listSkill.Add (GetComponent<DragSkill_Gas>()); //스킬4
		listSkill.Add (GetComponent<DragSkill_BlackHole>()); //스킬5
		listSkill.Add (GetComponent<Skill_XSlash>()); //스킬6
		listSkill.Add (GetComponent<Skill_Jackpot>()); //스킬7
		listSkill.Add (GetComponent<Skill_Shield>()); //스킬8
		listSkill.Add (GetComponent<Skill_Heads>()); //스킬9
		listSkill.Add (GetComponent<Skill_AirStrike>()); //스킬10
		listSkill.Add (GetComponent<Skill_PartyTime>()); //스킬11
		listSkill.Add (GetComponent<Skill_ShockWave>()); //스킬12
		listSkill.Add (GetComponent<Skill_Sleep>()); //스킬13
		listSkill.Add (GetComponent<SKill_Mini>()); //스킬14
		listSkill.Add (GetComponent<Skill_Blizzard>()); //스킬15

		rewardCompo = GetComponent<GameStartReward>();

		currentScratchCardPoolPoint = 0;

		// 룬 스킬 레벨 초기화
		maxManaLevel = configGame.initRuneLevel;
		manaRecoveryLevel = configGame.initRuneLevel;
		dragSkillCoolLevel = configGame.initRuneLevel;
		touchSkillCoolLevel = configGame.initRuneLevel;
		skillDurationLevel = configGame.initRuneLevel;

		gold = configGame.initGold;
		diamond = configGame.initDiamond;
		zombieBrain = configGame.initZombieBrain;
		// Arrays are reference types, so this makes gunnerDNA the same array object as
		// configGame.initDNA. SetLoadData_Player then writes loaded values into that shared array
		// element by element.
		gunnerDNA = configGame.initDNA;
		skillPoint = configGame.initSpecialPoint;
		runePoint = configGame.initRunePoint;
		manaPotion = configGame.initManaPotion;
		clearTicket = configGame.initClearTicket;
		normalScratchCard = configGame.initNormalScratchCard;
		normalScratchCardUseCount = configGame.initNormalScratchCardUseCount;
		premiumScratchCard = configGame.initPremiumScratchCard;
		premiumScratchCardUseCount = configGame.initPremiumScratchCardUseCount;
		couponCode = string.Empty;
		goldZombieCollection = configGame.initGoldZombieCollection;
		zwCloths = configGame.initCloths;
		zwAccessorys = configGame.initAccessorys;
		zwElectronics = configGame.initElectronics;
		zwHousehold = configGame.initHousehold;
		zwMedicines = configGame.initMedicines;
		zwFoods = configGame.initFoods;
		// Like gunnerDNA, zwCount and zwCandidate refer to the ConfigGame collections themselves.
		// AddZombieware changes those collections in place until SetLoadData_Player assigns the
		// loaded ones.
		zwCount = configGame.initZwCount;
		zwCandidate = configGame.initZwCandidate;
		zlBoyZombie = configGame.initBoyZombie;
		zlGirlZombie = configGame.initGirlZombie;
		zlDogZombie = configGame.initDogZombie;
		zlDoctorZombie = configGame.initDoctorZombie;
		zlCrazyZombie = configGame.initCrazyZombie;
		zlHungryZombie = configGame.initHungryZombie;
		zlBoxerZombie = configGame.initBoxerZombie;
		zlGiantZombie = configGame.initGiantZombie;
		zlHunchbackZombie = configGame.initHunchbackZombie;
		zlBoyZombieDia = configGame.initBoyZombieDia;
		zlGirlZombieDia = configGame.initGirlZombieDia;
		zlDogZombieDia = configGame.initDogZombieDia;
		zlDoctorZombieDia = configGame.initDoctorZombieDia;
		zlCrazyZombieDia = configGame.initCrazyZombieDia;
		zlHungryZombieDia = configGame.initHungryZombieDia;
		zlBoxerZombieDia = configGame.initBoxerZombieDia;
		zlGiantZombieDia = configGame.initGiantZombieDia;
		zlHunchbackZombieDia = configGame.initHunchbackZombieDia;
		lastGetCompensationDay = configGame.initLastGetCompensationDay;
		isShildON = false;
		isTimeTravel = false;
		gameExitTime = 0;

		sound = Singleton<SoundManager>.GetInstance;
		// These waits are created once here and reused by every EndGoldAnim run, so no new object
		// is made per gold pickup.
		goldEffWaitSec1 = new WaitForSeconds (1.5f);
		goldEffWaitSec2 = new WaitForSeconds (0.5f);
	}

	// 건물 생산 스크래치 카드 풀 포인트
	public int currentScratchCardPoolPoint;

	#region 구성

	private ConfigGame configGame;
	private GameUtil gameUtil;

	// UI라벨 초기화.
	private void InitLabels()
	{
		// Fetched here rather than in Awake. SetLoadData_Player calls this after gold is loaded,
		// so the label first shows the loaded amount.
		bottomUI = Singleton<BottomUIController>.GetInstance;
		topUI = Singleton<TopUIController>.GetInstance;
		label_Gold = topUI.label_Gold;
		goldScale = topUI.goldScale;

		this.label_Gold.text = GetNumberFormat(this.gold);

		// Found by object name, so a GameObject called "03_CoinLight" carrying a ParticleSystem
		// must be active in the scene at this point.
		coinLight = GameObject.Find("03_CoinLight").GetComponent<ParticleSystem>();
	}

	/// <summary>
	/// Resets gold, skill points, rune points and rune levels, and leaves diamonds, zombie brains,
	/// DNA, tickets and all collections as they are. Each Add call with zero changes no balance but
	/// reruns that method's side effects. For example, AddZombieBrain("0") recomputes the gunner
	/// upgrade notice.
	/// </summary>
	public void Rebirth()
	{
		gold = "0";

		skillPoint = "0";
		runePoint = "0";
		maxManaLevel = configGame.initRuneLevel;
		manaRecoveryLevel = configGame.initRuneLevel;
		dragSkillCoolLevel = configGame.initRuneLevel;
		touchSkillCoolLevel = configGame.initRuneLevel;
		skillDurationLevel = configGame.initRuneLevel;
		

		UpdateGoldUI();
		AddDiamond("0");
		AddZombieBrain("0");
		AddSkillPoint("0");
		AddRunePoint("0");
		// The int 0 binds to the BigNumber overload. That overload ORs in the enum value at
		// position 0 of Enum.GetValues and then refreshes the gold zombie notice.
		AddGoldZombiePiece(0);
	}

	/// <summary>
	/// Runs after GameManager has filled loadObject. Order matters: values are copied first, then
	/// the UI labels are bound, then gunners and skills compute their stats from the loaded levels,
	/// and the Add calls with zero refresh the notices last.
	/// </summary>
	public void SetLoadData_Player()
	{
		AllData loadObject = Singleton<GameManager>.GetInstance.loadObject;
		maxManaLevel 				= loadObject.skillData.maxManaLevel;
		manaRecoveryLevel 			= loadObject.skillData.manaRecoveryLevel;
		dragSkillCoolLevel 			= loadObject.skillData.dragSkillCoolLevel;
		touchSkillCoolLevel 		= loadObject.skillData.touchSkillCoolLevel;
		skillDurationLevel 			= loadObject.skillData.skillDurationLevel;

		gold                        = loadObject.stageData.gold;
		diamond                     = loadObject.stageData.diamond;
		zombieBrain                 = loadObject.stageData.zombieBrain;
		// The loop length comes from the existing gunnerDNA array, so the saved array must have at
		// least that many entries.
		for(int i = 0; i < gunnerDNA.Length; ++i)
		{
			gunnerDNA[i] = loadObject.stageData.gunnerDNA[i];
		}
		skillPoint                  = loadObject.stageData.specialPoint;
		runePoint                   = loadObject.stageData.runePoint;
		normalScratchCard           = loadObject.stageData.normalScratchCard;
		normalScratchCardUseCount   = loadObject.stageData.normalScratchCardUseCount;
		premiumScratchCard          = loadObject.stageData.premiumScratchCard;
		premiumScratchCardUseCount  = loadObject.stageData.premiumScratchCardUseCount;
		clearTicket                 = loadObject.stageData.clearTicket;
		manaPotion                  = loadObject.stageData.manaPotion;
		goldZombieCollection        = loadObject.stageData.goldZombieCollection;
		zwCloths                    = loadObject.stageData.zwCloths;
		zwAccessorys                = loadObject.stageData.zwAccessorys;
		zwElectronics               = loadObject.stageData.zwElectronics;
		zwHousehold                 = loadObject.stageData.zwHousehold;
		zwMedicines                 = loadObject.stageData.zwMedicines;
		zwFoods                     = loadObject.stageData.zwFoods;
		zwCount                     = loadObject.stageData.zwCount;
		zwCandidate                 = loadObject.stageData.zwCandidate;
		zlBoyZombie                 = loadObject.stageData.zlBoyZombie;
		zlGirlZombie                = loadObject.stageData.zlGirlZombie;
		zlDogZombie                 = loadObject.stageData.zlDogZombie;
		zlDoctorZombie              = loadObject.stageData.zlDoctorZombie;
		zlCrazyZombie               = loadObject.stageData.zlCrazyZombie;
		zlHungryZombie              = loadObject.stageData.zlHungryZombie;
		zlBoxerZombie               = loadObject.stageData.zlBoxerZombie;
		zlGiantZombie               = loadObject.stageData.zlGiantZombie;
		zlHunchbackZombie           = loadObject.stageData.zlHunchbackZombie;
		zlBoyZombieDia              = loadObject.stageData.zlBoyZombieDia;
		zlGirlZombieDia             = loadObject.stageData.zlGirlZombieDia;
		zlDogZombieDia              = loadObject.stageData.zlDogZombieDia;
		zlDoctorZombieDia           = loadObject.stageData.zlDoctorZombieDia;
		zlCrazyZombieDia            = loadObject.stageData.zlCrazyZombieDia;
		zlHungryZombieDia           = loadObject.stageData.zlHungryZombieDia;
		zlBoxerZombieDia            = loadObject.stageData.zlBoxerZombieDia;
		zlGiantZombieDia            = loadObject.stageData.zlGiantZombieDia;
		zlHunchbackZombieDia        = loadObject.stageData.zlHunchbackZombieDia;
		lastGetCompensationDay      = loadObject.stageData.lastGetCompensationDay;
        isShildON                   = loadObject.stageData.isShildON;
		gameExitTime                = loadObject.stageData.gameExitTime;
		couponCode					= loadObject.stageData.couponCode;

		InitLabels();

		//hero에게 메인 총 할당.
		Singleton<Finger>.GetInstance.InitFinger();

		//////건너 데이터.
		for(int i = 0; i < listGunner.Count; ++i)
		{
			listGunner[i].InitGunner();
		}
		// For each skill, InitSkillInfo runs before CalculationSkill and CalculationMana, and all
		// of them run after the rune levels above are loaded.
		for(int i = 0; i < listSkill.Count; ++i)
		{
			listSkill[i].InitSkillInfo();
			listSkill[i].CalculationSkill();
			listSkill[i].CalculationMana();
		}

		UpdateGoldUI();
		AddZombieBrain("0");
		AddSkillPoint("0");
		AddRunePoint("0");
		AddGoldZombiePiece(0);
	}
	#endregion

	#region 스킬

	/// <summary>
	/// 스킬.레벨업.
	/// </summary>
	/// <param name="skill">Skill.</param>
	public void SkillLevelUP(en_skill skill, int levelUp)
	{
		// The en_skill value is used directly as the list index.
		listSkill[(int)skill].LevelUP(levelUp);
	}

	/// <summary>
	/// 룬 스킬 레벨 업
	/// </summary>
	/// <param name="runeSkill"></param>
	/// <param name="levelUp"></param>
	public void RuneSkillLevelUP(en_runeSkill runeSkill, int levelUp)
	{
		// levelUp is added without any bound check. A runeSkill value with no matching case leaves
		// every level unchanged.
		switch(runeSkill)
		{
			case en_runeSkill.maxMana: maxManaLevel += levelUp;break;
			case en_runeSkill.manaRecovery: manaRecoveryLevel += levelUp;break;
			case en_runeSkill.dragSkillCool: dragSkillCoolLevel += levelUp;break;
			case en_runeSkill.touchSkillCool: touchSkillCoolLevel += levelUp;break;
			case en_runeSkill.skillDuration: skillDurationLevel += levelUp;break;
		}
	}
	#endregion

	#region 자원
	private WaitForSeconds goldEffWaitSec1;
	private WaitForSeconds goldEffWaitSec2;
	private SoundManager sound;
	/// <summary>
	/// Scratch flag reused by AddZombieBrain on each call.
	/// </summary>
	private bool statsCheck;

	// 골드 코인 추가.
	public void AddGold(BigNumber gold, bool updateNow = false)
	{
		// The amount is added through its ToIntString form. The stored balance changes at once,
		// even when the label update is delayed.
		this.gold += gold.ToIntString();

		if(updateNow)
		{
			UpdateGoldUI();
		}
		else
		{
			// The label refreshes about 2 seconds later, at the end of EndGoldAnim. Several
			// pickups start overlapping coroutines, and each one shows whatever the total is when
			// it finishes.
			this.StartCoroutine(EndGoldAnim(gold));
		}
	}

	// 골드 코인 애니효과.
	private IEnumerator EndGoldAnim(BigNumber gold)
	{
		// Timeline: wait 1.5 s, play the first sound, wait 0.5 s, play the second sound, burst the
		// particles, restart the scale tween from its start, then refresh the label.
		yield return goldEffWaitSec1;
		sound.PlaySFX(en_effectSound.se_money_get2);
		yield return goldEffWaitSec2;
		sound.PlaySFX(en_effectSound.se_money_get);
		coinLight.Play(); 	// 파티클 효과
		goldScale.ResetToBeginning();
		goldScale.PlayForward();
		UpdateGoldUI();
	}

	/// <summary>
	/// 골드 표시가.
	/// </summary>
	private void UpdateGoldUI()
	{
		this.label_Gold.text = GetNumberFormat(this.gold);
    }

    /// <summary>
    /// Returns the same abbreviated text the gold label shows.
    /// </summary>
    public string GetGold()
    {
		return GetNumberFormat(this.gold);
    }

	/// <summary>
	/// 골드 차감.
	/// </summary>
	/// <returns>차감된 골드.</returns>
	/// <param name="cost">비용.</param>
	public BigNumber UseGold(BigNumber cost)
	{
		// The cost is subtracted with no balance check, so callers must confirm the gold covers
		// it. The label updates at once, without the coin animation.
		this.gold -= cost;
		this.label_Gold.text = GetNumberFormat(this.gold);

		return this.gold;
	}

	/// <summary>
	/// 다이아 추가.
	/// </summary>
	/// <returns>추가된 다이아.</returns>
	/// <param name="dia">추가할 다이아.</param>
	public BigNumber AddDiamond(BigNumber dia)
	{
		this.diamond += dia.ToIntString();

		return this.diamond;
	}

	/// <summary>
	/// 다이아 사용.
	/// </summary>
	/// <returns>사용하고 남은 다이아.</returns>
	/// <param name="cost">차감할 비용.</param>
	public BigNumber UseDiamond(BigNumber cost)
	{
		// The finally block saves game data whether or not the subtraction throws, and any
		// exception is rethrown to the caller.
		try
		{
			this.diamond -= cost.ToIntString();
		}
		catch (Exception)
		{
			throw;
		}
		finally
		{
			Singleton<GameManager>.GetInstance.SaveCurrentData();
		}	

		return this.diamond;
	}

	/// <summary>
	/// 좀비 브레인 추가.
	/// </summary>
	/// <returns>추가된 좀비 브레인.</returns>
	/// <param name="brain">추가할 좀비 브레인.</param>
	public BigNumber AddZombieBrain(BigNumber brain)
	{
		// After adding, the loop scans the gunners for one whose stats upgrade the new total can
		// afford. It turns the top UI notice on at the first match. This method never turns the
		// notice off.
		this.zombieBrain += brain.ToIntString();
		statsCheck = false;
		for (int i = 0; i < listGunner.Count; i++)
		{
			if (zombieBrain >= listGunner[i].GetStatsUpgradePrice())
			{
				statsCheck = true;
				break;
			}
		}
		if (statsCheck)
		{
			topUI.NewGunnerInfo(true);
		}
		return this.zombieBrain;
	}

	/// <summary>
	/// 좀비 브레인 사용.
	/// </summary>
	/// <returns>사용하고 남은 좀비 브레인.</returns>
	/// <param name="cost">차감할 비용.</param>
	public BigNumber UseZombieBrain(BigNumber cost)
	{
		this.zombieBrain -= cost.ToIntString();
		return this.zombieBrain;
	}

	/// <summary>
	/// 건너 DNA 추가.
	/// </summary>
	/// <param name="gunner">건너</param>
	/// <param name="dna">추가할 DNA.</param>
	public void AddDNA(en_gunners gunner, BigNumber dna)
	{
		// A grade_sub of 29 is handled as the last grade: it skips the price lookup and clears the
		// notice. Any other grade indexes GUNNEREVOLUTIONPRICE by grade_sub and raises the notice
		// when the DNA now covers that price.
		this.gunnerDNA[(int)gunner] += dna.ToIntString();
		if (listGunner[(int)gunner].grade_sub != 29)
		{
			if (gunnerDNA[(int)gunner] >= Gunner.GUNNEREVOLUTIONPRICE[listGunner[(int)gunner].grade_sub])
			{
				topUI.NewGunnerInfo(true);
			}
		}
		else
		{
            topUI.NewGunnerInfo(false);
		}
	}

	/// <summary>
	/// 건너 DNA 차감.
	/// </summary>
	/// <param name="gunner">건너</param>
	/// <param name="cost">비용.</param>
	public void UseDNA(en_gunners gunner, BigNumber cost)
	{
		// No balance check is made here. Any exception from the subtraction goes back to the
		// caller.
		try
		{
			this.gunnerDNA[(int)gunner] -= cost.ToIntString();
		}
		catch (Exception)
		{
			throw;
		}
	}

	/// <summary>
	/// 스킬 포인트 추가.
	/// </summary>
	/// <returns>추가된 스킬 포인트.</returns>
	/// <param name="point">추가할 스킬 포인트.</param>
	public BigNumber AddSkillPoint(BigNumber point)
	{
		this.skillPoint += point.ToIntString();

		return this.skillPoint;
	}

	/// <summary>
	/// 스킬 포인트 차감.
	/// </summary>
	/// <returns>차감하고 남은 스킬 포인트.</returns>
	/// <param name="cost">차감할 비용.</param>
	public BigNumber UseSkillPoint(BigNumber cost)
	{
		this.skillPoint -= cost.ToIntString();
		return this.skillPoint;
	}

	/// <summary>
	/// 마법부여 포인트 추가.
	/// </summary>
	/// <returns>추가된 마법부여 포인트.</returns>
	/// <param name="point">추가할 마법부여 포인트.</param>
	public BigNumber AddRunePoint(BigNumber point)
	{
		// Unlike the other Add methods, this one adds the BigNumber directly instead of going
		// through ToIntString.
		this.runePoint += point;

		return this.runePoint;
	}

	/// <summary>
	/// 마법 부여 포인트 차감.
	/// </summary>
	/// <returns>차감하고 남은 마법부여 포인트.</returns>
	/// <param name="cost">차감할 비용.</param>
	public BigNumber UseRunePoint(BigNumber cost)
	{
		this.runePoint -= cost.ToIntString();
		return this.runePoint;
	}

	/// <summary>
	/// 스크래치 카드 추가. - 좀비 사망 후 생산
	/// </summary>
	/// <param name="zombiePosition"></param>
	public void ProductionAddScratchCard(Vector3 zombiePosition)
	{
		// The pool index runs from 0 up to ConfigGame.maxScratchCard and wraps back to 0 once it
		// reaches that value. The current index is passed to the animation and then incremented.
		// This method only plays the animation and sound; normalScratchCard is not changed here.
		if (currentScratchCardPoolPoint == ConfigGame.maxScratchCard)
		{
			currentScratchCardPoolPoint = 0;
		}
		if (!isGunnerAllDeath())
		{
			StartCoroutine(topUI.AniAddScratchCard ((Vector2)zombiePosition, currentScratchCardPoolPoint++));
			sound.PlaySFX(en_effectSound.se_scratch_getItem);
		}
	}

	/// <summary>
	/// Builds the list of missing pieces by testing each flag against goldZombieCollection as a
	/// byte. For example, with bits 1 and 4 collected and members 1, 2, 4 and 8, the list is {2,
	/// 8}. A member whose value is 0 never enters the list. The random pick indexes the list, so at
	/// least one piece must still be missing.
	/// </summary>
	public void AddGoldZombiePiece(Vector3 zombiePosition)
	{
		if (isGunnerAllDeath())
			return;

		List<en_goldZombie> list = new List<en_goldZombie> ();
		foreach (en_goldZombie item in Enum.GetValues(typeof(en_goldZombie)))
		{
			if (item != en_goldZombie.All)
				if (((byte)goldZombieCollection & (byte)item) != (byte)item)
					list.Add (item);
		}
		int index = UnityEngine.Random.Range (0, list.Count);
		StartCoroutine (topUI.AniGoldZombiePiece (zombiePosition, list [index]));
		goldZombieCollection = goldZombieCollection | list [index];
	}

	// 순번으로 금색 좀비 퍼즐 조각 추가.
	public void AddGoldZombiePiece(BigNumber index)
	{
		// The number is a position in Enum.GetValues, which is sorted by value, not a flag value.
		// It must parse as an int inside that range. The notice is turned off only when the whole
		// collection is still 0 after the OR.
		en_goldZombie piece = (en_goldZombie)Enum.GetValues(typeof(en_goldZombie)).GetValue(int.Parse(index.ToIntString()));
		goldZombieCollection = goldZombieCollection | piece;
		if (goldZombieCollection == 0)
			topUI.NewGoldZombie(false);
		else
			topUI.NewGoldZombie(true);
	}


	/// <summary>
	/// 스크래치 카드 추가.
	/// </summary>
	/// <returns>추가된 스크래치 카드.</returns>
	/// <param name="scratchCard">추가할 스크래치 카드.</param>
	public BigNumber AddScratchCard(BigNumber scratchCard)
	{
		// Adds to the normal card balance and always raises the scratch card notice.
		this.normalScratchCard += scratchCard;
		topUI.NewScratchCard(true);

		return this.normalScratchCard;
	}

	/// <summary>
	/// 스크래치 카드 사용 (감소).
	/// </summary>
	/// <returns>사용하고 남은 스크래치 카드.</returns>
	/// <param name="cost">감소시킬 스크래치 카드 수.</param>
	public BigNumber UseScratchCard(BigNumber cost)
	{
		// The cost goes through int.Parse, so it must be a whole number that fits in an int. The
		// use count and the achievement each grow by 1 per call, whatever the cost. For example, a
		// cost of 3 removes 3 cards but adds 1 to the count.
		this.normalScratchCard -= int.Parse(cost.ToFullString());
		this.normalScratchCardUseCount += 1;
		//업적
		Singleton<AchievementsManager>.GetInstance.AddCount (en_achievememtId.ScratchCount, 1);
		return this.normalScratchCard;
	}

	/// <summary>
	/// 프리미엄 스크래치 카드 추가.
	/// </summary>
	/// <returns>추가된 스크래치 카드.</returns>
	/// <param name="scratchCard">추가할 스크래치 카드.</param>
	public BigNumber AddPremiumScratchCard(BigNumber scratchCard)
	{
		// Premium cards raise the same notice as normal cards.
		this.premiumScratchCard += scratchCard;
		topUI.NewScratchCard(true);
		return this.premiumScratchCard;
	}

	/// <summary>
	/// 프리미엄 스크래치 카드 사용.
	/// </summary>
	/// <returns>사용하고 남은 스크래치 카드.</returns>
	/// <param name="cost">차감할 스크래치 카드.</param>
	public BigNumber UsePremiumScratchCard(BigNumber cost)
	{
		this.premiumScratchCard -= int.Parse(cost.ToFullString());
		this.premiumScratchCardUseCount += 1;
		//업적
		Singleton<AchievementsManager>.GetInstance.AddCount (en_achievememtId.ScratchCount, 1);
		return this.premiumScratchCard;
	}
	
	/// <summary>
	/// number is a bit position within the chosen type's flags. For example, number 2 tests and
	/// sets mask 4. The notice fires only when the bit was not already set. C# masks an int shift
	/// count to 5 bits, so number should stay between 0 and 30. Types not listed fall to default
	/// and change nothing.
	/// </summary>
	public void UpdateZombieLibrary(en_zombieType type, int number)
	{
		switch (type)
		{
			case en_zombieType.BoyZombie:
			if (((int)zlBoyZombie & (1 << number)) != (1 << number))
			{
				zlBoyZombie = (en_boyZombie)((int)zlBoyZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			case en_zombieType.GirlZombie:
			if (((int)zlGirlZombie & (1 << number)) != (1 << number))
			{
				zlGirlZombie = (en_girlZombie)((int)zlGirlZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			case en_zombieType.DogZombie:
			if (((int)zlDogZombie & (1 << number)) != (1 << number))
			{
				zlDogZombie = (en_dogZombie)((int)zlDogZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			case en_zombieType.DoctorZombie:
			if (((int)zlDoctorZombie & (1 << number)) != (1 << number))
			{
				zlDoctorZombie = (en_doctorZombie)((int)zlDoctorZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			case en_zombieType.CrazyZombie:
			if (((int)zlCrazyZombie & (1 << number)) != (1 << number))
			{
				zlCrazyZombie = (en_crazyZombie)((int)zlCrazyZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			case en_zombieType.HungryZombie:
			if (((int)zlHungryZombie & (1 << number)) != (1 << number))
			{
				zlHungryZombie = (en_hungryZombie)((int)zlHungryZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			case en_zombieType.BoxerZombie:
			if (((int)zlBoxerZombie & (1 << number)) != (1 << number))
			{
				zlBoxerZombie = (en_boxerZombie)((int)zlBoxerZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			case en_zombieType.GiantZombie:
			if (((int)zlGiantZombie & (1 << number)) != (1 << number))
			{
				zlGiantZombie = (en_giantZombie)((int)zlGiantZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			case en_zombieType.HunchbackZombie:
			if (((int)zlHunchbackZombie & (1 << number)) != (1 << number))
			{
				zlHunchbackZombie = (en_hunchbackZombie)((int)zlHunchbackZombie | (1 << number));
				topUI.NewZombieLibrary(true);
			}
			break;
			default:
			break;
		}
	}	

	// 보상 지급을 받는 좀비웨어 하나 생성.
	public ZombieWareInfo CreateCompensationZombieware()
	{
		// Picks uniformly from the remaining candidates, since the upper bound of Random.Range for
		// ints is excluded. The list must not be empty.
		return zwCandidate[UnityEngine.Random.Range(0, zwCandidate.Count)];
	}

	/// <summary>
	/// 좀비웨어 추가.
	/// </summary>
	/// <param name="zwInfo">Zw info.</param>
	public void AddZombieware(ZombieWareInfo zwInfo)
	{
		// zwInfo.name must match a member name of the enum for its type, or Enum.Parse throws
		// before any count changes.
		switch (zwInfo.type)
		{
			case en_zombieWareType.CLOTHS:
			zwCloths = zwCloths | (en_zwCloths)Enum.Parse(typeof(en_zwCloths), zwInfo.name);
			break;
			case en_zombieWareType.ACCESSORYS:
			zwAccessorys = zwAccessorys | (en_zwAccessorys)Enum.Parse(typeof(en_zwAccessorys), zwInfo.name);
			break;
			case en_zombieWareType.ELECTRONICS:
			zwElectronics = zwElectronics | (en_zwElectronics)Enum.Parse(typeof(en_zwElectronics), zwInfo.name);
			break;
			case en_zombieWareType.HOUSEHOLD:
			zwHousehold = zwHousehold | (en_zwHousehold)Enum.Parse(typeof(en_zwHousehold), zwInfo.name);
			break;
			case en_zombieWareType.MEDICINES:
			zwMedicines = zwMedicines | (en_zwMedicines)Enum.Parse(typeof(en_zwMedicines), zwInfo.name);
			break;
			case en_zombieWareType.FOODS:
			zwFoods = zwFoods | (en_zwFoods)Enum.Parse(typeof(en_zwFoods), zwInfo.name);
			break;
			default:
			break;
		}
		// 리스트에 올리기
		if (zwCount.ContainsKey(zwInfo.name))
		{
			// Counts stop at 5. The item that reaches 5 is removed from zwCandidate so it can no
			// longer be rolled. For example, a count of 4 becomes 5 and triggers the removal. An
			// item already at 5 is not counted or added to zwNotiList, but the notice and the
			// achievement below still fire.
			if (zwCount[zwInfo.name] < 5)
			{
				zwCount[zwInfo.name]++;
				if (zwCount[zwInfo.name] >= 5)
				{
					zwCandidate.Remove (zwInfo);
				}
				zwNotiList.Add(zwInfo.name);
			}
		}
		else
		{
			// The first copy starts its count at 1.
			zwCount.Add (zwInfo.name, 1);
			zwNotiList.Add (zwInfo.name);
		}

		topUI.NewZombieware(true);  // - 좀비웨어 리스트 전용 알림.

		Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.zombiewereCont, 1);
	}
	#endregion

	#region 기타
	public BigNumber AddManaPotion(BigNumber count)
	{
		this.manaPotion += count;
		return this.manaPotion;
	}

	// 마나 포션 사용
	public bool UseManaPotion()
	{
		// Checks for an empty stock first, then for full mana, showing a message and returning
		// false in either case. A potion is consumed only on the true path. Restoring the mana is
		// left to the caller.
		if(manaPotion <= 0)
		{
			DialogManager.GetInstance.NotificationMessage(Localization.Get("ManaPotionEmpty"));
			return false;
		}
		if(Singleton<SkillMana>.GetInstance.IsMaxMana())
		{
			DialogManager.GetInstance.NotificationMessage(Localization.Get("ManaPotionFull"));
			return false;
		}
		manaPotion -= 1;
		return true;
	}

	public BigNumber AddClearTicket(BigNumber ticket)
	{
		// Any exception from the add or the notice is discarded, and the current balance is
		// returned either way.
		try
		{
			clearTicket += ticket;
			TopUIController.GetInstance.NewCalendar(true);
		}
		catch (System.Exception)
		{
		}
		return this.clearTicket;
	}

	public BigNumber UseClearTicket(BigNumber cost)
	{
		try
		{
			// With no tickets, this returns 0 and subtracts nothing. Otherwise the cost is
			// subtracted with no check that it fits.
			if (clearTicket <= 0)
				return 0;
			clearTicket -= cost.ToIntString();
			return this.clearTicket;
		}
		catch (Exception)
		{
			throw;
		}
	}


	// 보스를 잡았을 때
	public void BossKillCompensation()
	{
		AddGold(GetCompensationBossGold());
	}

	public BigNumber GetCompensationBossGold()
	{
		StageInfo stageInfo = stageCtrl._stageInfo;
		int day = stageCtrl.currentDay;
		// The boss reward comes from the current day and that day's boss type. Each TV item adds
		// 15%, so 2 TVs give a multiplier of 1.3.
		BigNumber bossGold = stageInfo.GetZombieGold(day, stageInfo.GetBossType(day), true); 
			
		// 좀비웨어 - TV
		if (zwCount.ContainsKey (en_zwElectronics.TV.ToString()))
		{
			int tvCount = zwCount [en_zwElectronics.TV.ToString()];
			return bossGold * (double)(1f + (0.15f * tvCount));
		}
		else
		{
			return bossGold;
		}
	}

	public int GetCompensationZombieBrain()
	{
		// currentDay / 10 is integer division done before Pow. Day 45 gives 4, 4^1.5 = 8, so the
		// result is 80. Any day under 10 gives 0. The TV multiplier result is then truncated by
		// the int cast.
		int addBrain = 10 * (int)(Mathf.Round (Mathf.Pow (stageCtrl.currentDay / 10, 1.5f)));
		// 좀비웨어 - TV
		if (zwCount.ContainsKey (en_zwElectronics.TV.ToString()))
		{
			int tvCount = zwCount [en_zwElectronics.TV.ToString()];
			return (int)(addBrain * (1f + (0.15f * tvCount)));
		}
		else
		{
			return addBrain;
		}
	}

	public BigNumber GetCompensationDNA()
	{
		// Uses the same integer division as the brain reward. Day 45 gives 4^1.6 ≈ 9.19, which
		// rounds to 9 DNA before the TV multiplier.
		BigNumber addDNA = (BigNumber)(Mathf.Round (Mathf.Pow (stageCtrl.currentDay / 10, 1.6f)));
		// 좀비웨어 - TV
		if (zwCount.ContainsKey (en_zwElectronics.TV.ToString()))
		{
			int tvCount = zwCount [en_zwElectronics.TV.ToString()];
			return (BigNumber)(addDNA * (double)(1f + (0.15f * tvCount))).ToIntString();
		}
		else
		{
			return (BigNumber)(addDNA.ToIntString());
		}
	}

	/// <summary>
	/// Returns whether every gunner is groggy. The game-over steps run only while status is still
	/// playing, and setting gameover below stops a later gunner death from repeating them.
	/// </summary>
	public bool GunnerDie(en_gunners gunner, Zombie zombieCompo)
	{
		bool isAlldeath = isGunnerAllDeath();

		//모두 죽었을 시 - 맨처음 한번만 호출함.
		if (isAlldeath && status == en_gameStatus.playing)
		{
			Singleton<StageController>.GetInstance.TopUIOff();
			Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("noti_diedAllGunner"));
			status = en_gameStatus.gameover;
			Singleton<Finger>.GetInstance.EnableFinger(false);
			Singleton<DialogManager>.GetInstance.AllDisableDialog();

			for (int i = 0; i < listGunner.Count; i++)
			{
				listGunner[i].StopAllCoroutines();
				listGunner[i].gunnerUI.StopAllCoroutines();
			}
			for (int i = 0; i < listSkill.Count; i++)
			{
				listSkill[i].StopSkill();
			}

			Singleton<StageController>.GetInstance.StopAllCoroutines();
			// Unity's Destroy takes effect at the end of the frame, so childCount stays the same
			// while this loop runs and every child is visited.
			for (int i = 0; i < Singleton<StageResetUI>.GetInstance.zombie.transform.childCount; i++)
			{
				Destroy(Singleton<StageResetUI>.GetInstance.zombie.transform.GetChild(i).gameObject);
			}
			// Shows a copy of the zombie that caused the game over on the reset screen, on the
			// Popup_3D layer. A boss copy is shown at 1.3 times scale.
			GameObject zombieObj = Singleton<ContentLoader>.GetInstance.CreateZombies(zombieCompo.zombieType, zombieCompo.zombieNumber);
			zombieObj.transform.parent = Singleton<StageResetUI>.GetInstance.zombie.transform;
			gameUtil.SetLayerRecursively(zombieObj, en_layer.Popup_3D);
			zombieObj.GetComponent<Animation>().playAutomatically = true;
			zombieObj.transform.localPosition = Vector3.zero;
			if (zombieCompo.isBoss)
				zombieObj.transform.localScale = Vector3.one * 1.3f;
			zombieObj.SetActive(true);

			StartCoroutine(StartTraningMode(true));
		}
		return isAlldeath;
	}

	// 현재 건너가 groggy인 경우의 확인.
	public bool isGunnerAllDeath()
	{
		// With an empty gunner list this returns true, so the scratch card and gold piece rewards
		// are skipped.
		bool isAlldeath = true;

		for (int i = 0; i < listGunner.Count; i++)
		{
			if (listGunner[i].status != en_gunnerStatus.groggy)
			{
				isAlldeath = false;
				break;
			}
		}

		return isAlldeath;
	}

	/// <summary>
	/// Resets the bottom tabs, plays the reload sound, shows the restart banner and hides the mana
	/// bubble, then the Reset coroutine performs the timed restart.
	/// </summary>
	public void ResetThisStage()
	{
        bottomUI.ResetTab();
        sound.PlaySFX(en_effectSound.se_gunner_reload);
		Singleton<StageResetUI>.GetInstance.ShowRestartDay();

		StartCoroutine(Reset());

		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(false);
	}

	/// <summary>
	/// Timeline: wait 4 s, resume play, restart the day and wait for it, hide the banner, wait 2 s,
	/// revive gunners with level 1 or more, show the top UI, wait 2 s, start the game.
	/// </summary>
	private IEnumerator Reset()
	{
		yield return new WaitForSeconds(4f);
		status = en_gameStatus.playing;
		Singleton<Finger>.GetInstance.EnableFinger(true);
		Singleton<StageController>.GetInstance.StopAllCoroutines();
		yield return StartCoroutine(Singleton<StageController>.GetInstance.RestartDay());
		StartCoroutine(Singleton<StageResetUI>.GetInstance.HideRestDay());
		yield return new WaitForSeconds(2f);
		for (int i = 0; i < listGunner.Count; i++)
		{
			if (listGunner[i].level >= 1)
			{
				listGunner[i].Resurrection();
			} 
		}
		Singleton<StageController>.GetInstance.TopUION();
		yield return new WaitForSeconds(2f);
		Singleton<StageController>.GetInstance.StartGame();
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(true);
	}

	// 타임트래블 
	public IEnumerator TimeTravel()
	{
        // Clears every gunner's target before the reset. Diamonds are charged only when travelling
        // from the highest day reached or beyond, and the balance is not checked here.
        for (int i = 0; i < listGunner.Count; i++)
            listGunner[i].target = null;

		if (stageCtrl.currentDay >= stageCtrl.highestDay)
			UseDiamond(ConfigGame.timeTravelCost);

		// Both rewards are computed here, before the Rebirth calls below, from the current day.
		BigNumber addZombieBrain = TimeTravelZombieBrain();
        int addClearTicket = TimeTravelClearTicket();

		sound.PlaySFX(en_effectSound.timetravel);

		//건너 초기화
		for (int i = 0; i < listGunner.Count; i++)
		{
			listGunner[i].Rebirth();
		}
		//head on finger
		Singleton<Finger>.GetInstance.Rebirth();

		Singleton<StageController>.GetInstance.Rebirth();

		//player
		Rebirth();

		//background
        Singleton<BackgroundManager>.GetInstance.LoadBG(en_bgType.Cave);

		for (int i = 0; i < listSkill.Count; i++)
		{
			listSkill[i].InitSkill();
		}

		// 좀비웨어 - 칫솔과 치약 : 무작위 스킬 활성화
		int randomSkillCount = 0;
		// Each toothbrush-and-toothpaste item grants 2 random skills at level 1. For example, 3
		// items pick 6 distinct skills out of the 15. The pick loop stops early if every skill has
		// already been chosen.
		if (zwCount.ContainsKey (en_zwHousehold.ToothbrushAndToothpaste.ToString()))
		{
			int count = zwCount [en_zwHousehold.ToothbrushAndToothpaste.ToString()];
			randomSkillCount = count * 2;
		}
		List<int> randList = new List<int>();
		List<int> resultList = new List<int>();
		for (int i = 0; i < listSkill.Count; i++)
		{
			randList.Add(i);
		}
		for (int i = 0; i < randomSkillCount && randList.Count > 0; i++)
		{
			int index = UnityEngine.Random.Range(0, randList.Count);
			resultList.Add(randList[index]);
			randList.RemoveAt(index);
		}
		for (int i = 0; i < resultList.Count; i++)
		{
			listSkill[resultList[i]].level = 1;
		}
		// The rewards are granted one second after the reset.
		yield return new WaitForSeconds(1f);

		Player.GetInstance.AddZombieBrain(addZombieBrain);
		Player.GetInstance.AddClearTicket(addClearTicket);
		// Turning status_tab off and then on makes Unity rerun that tab's disable and enable
		// handlers.
		bottomUI.status_tab.SetActive(false);
		bottomUI.status_tab.SetActive(true);
		Singleton<SkillMana>.GetInstance.InitMana();

		//업적
		Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.timeTravelCount, 1);
	}

	// 좀비브레인이 어떤 것인지 파악!!
	public BigNumber TimeTravelZombieBrain()
	{
		// The reward grows 11% per day: day 1 gives 1500 and day 11 gives about 1500 × 2.839 ≈
		// 4259. Each CoupleRing item then adds 15%.
		BigNumber addZombieBrain = (BigNumber)(1500 * (Mathf.Pow (1.11f, stageCtrl.currentDay - 1)));

		// 좀비웨어 - 반지
		if (zwCount.ContainsKey (en_zwAccessorys.CoupleRing.ToString()))
		{
			int ringCount = zwCount [en_zwAccessorys.CoupleRing.ToString()];
			return (BigNumber)(addZombieBrain * (double)(1f + (0.15f * ringCount))).ToIntString();
		}
		else
		{
			return (BigNumber)(addZombieBrain.ToIntString());
		}
	}

	public int acquireClearTicketCard;
	public int TimeTravelClearTicket()
	{
		// The cast truncates, so day 12 gives 2.4, which becomes 2 tickets, and days 1 to 4 give
		// 0.
		acquireClearTicketCard = (int)(stageCtrl.currentDay * 0.2f);
		return acquireClearTicketCard;
	}

	/// <summary>
	/// With the effect on, the banner shows for about 4 s while stage zombies are cleared. Both
	/// paths then wait 2 s, revive gunners with level 1 or more, and start the target spawn loop
	/// kept in spawnCoroutine.
	/// </summary>
	public IEnumerator StartTraningMode(bool withEff)
	{
		stageCtrl.gameMode = en_mode.TraningMode;
		bottomUI.ResetTab();

		if (withEff)
		{
			sound.PlaySFX(en_effectSound.se_gunner_reload);

			Singleton<StageResetUI>.GetInstance.ShowRestartDay();
			Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(false);

			yield return new WaitForSeconds(2f);
			stageCtrl._zombieController.ClearStageZombie();
			yield return new WaitForSeconds(2f);

			StartCoroutine(Singleton<StageResetUI>.GetInstance.HideRestDay());
		}

		topUI.SwtichTraningModeUI(en_mode.TraningMode);

		yield return new WaitForSeconds(2f);
		status = en_gameStatus.playing;
		for (int i = 0; i < listGunner.Count; i++)
		{
			if (listGunner[i].level >= 1)
			{
				listGunner[i].Resurrection();
			} 
		}
		Singleton<StageController>.GetInstance.TopUION();
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(true);

		spawnCoroutine = StartCoroutine(stageCtrl.SpawnTargetZombie());
		Singleton<Finger>.GetInstance.EnableFinger(true);
	}

	/// <summary>
	/// Set only at the end of StartTraningMode. ExitTraningMode stops it, so exiting relies on that
	/// coroutine having finished.
	/// </summary>
	Coroutine spawnCoroutine;
	public void ExitTraningMode(bool startDay)
	{
		stageCtrl.gameMode = en_mode.NormalMode;
		topUI.SwtichTraningModeUI(en_mode.NormalMode);
		StopCoroutine(spawnCoroutine);
		stageCtrl.PushAllTargetZombieToPool();
		stageCtrl._zombieController.ClearStageZombie();
		for (int i = 0; i < listGunner.Count; i++)
		{
			listGunner[i].target = null;
		} 
		status = en_gameStatus.playing;

		// With startDay set, the stage's coroutines are stopped and the current wave is restarted.
		// Either way, the top UI, the game and the mana bubble all resume.
		if (startDay)
		{
			Singleton<StageController>.GetInstance.StopAllCoroutines();
			StartCoroutine(Singleton<StageController>.GetInstance.RestartWave(Singleton<StageController>.GetInstance.currentWave));
		}
		Singleton<StageController>.GetInstance.TopUION();
		Singleton<StageController>.GetInstance.StartGame();
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(true);
	}

	/// <summary>
	/// The index is the number of three-digit groups above the first: 1 is K, 2 is M, and so on up
	/// to 30.
	/// </summary>
	static string[] suffix = {"", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii", "jj", "kk", "ll", "mm", "nn", "oo", "pp", "qq", "rr", "ss", "tt",
								"uu", "vv", "ww", "xx", "yy", "zz"};
	/// <summary>
	/// Scratch fields reused on every GetNumberFormat call.
	/// </summary>
	string numString;
	int numLength;
	int div;
	int rem;
	public string GetNumberFormat(BigNumber num)
	{
		// Zero and negative numbers both display as "0".
		if (num <= 0)
		{
			return "0";
		}
		// 천
		else if (num < 1000)
		{
			// Below 1000 the number is shown in full, rounded to 2 decimal places.
			return num.Round(2).ToFullString();
		}
		numString = num.ToIntString();
		numLength = numString.Length;

		// 허용 범위 : 유닛 31개
		if (numLength <= 31 * 3)
		{
			// With a digit count that divides by 3, the leading group is a full 3 digits. For
			// example, 1234567 has 7 digits, so div is 2 and rem is 1, giving "1.23M". 123456 has
			// div 2 and rem 0, which becomes div 1 and rem 3, giving "123.45K". 1000 gives
			// "1.00K".
			div = numLength / 3;
			rem  = numLength % 3;
			if (rem == 0)
			{
				div--; 
				rem = 3;
			}

			return numString.Substring(0, rem + 2).Insert(rem, ".") + suffix[div];
		}
		// 너무 큰 수
		else
		{
			// Above 93 digits the number is shown in scientific form, for example a 94-digit
			// number as "d.ddE+93".
			return numString.Substring(0, 3).Insert(1, ".") + "E+" + (numLength - 1);
		}
	}
	#endregion
}
