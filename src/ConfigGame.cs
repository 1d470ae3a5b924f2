/*
 * Holds the game's start-up constants and the starting values for a new save, filled in when the
 * scene object wakes. Many values are static and readable as ConfigGame.x from anywhere. Apart
 * from the few with field initializers, these stay at their type defaults until Awake runs. The
 * instance fields, such as the starting currencies, are reached through the singleton instance.
 * Start then measures the screen against the UI root's design height and, when deletePrefs is set,
 * wipes stored player preferences. Code that reads these values in its own Awake may see defaults
 * if it runs first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ConfigGame : Singleton<ConfigGame>
{
	public static int clientVersion;
	public static bool deletePrefs;
	public static bool clearTutorial;
	public static bool clearPrologue;

	public static int initDay;
	public static int initWave;
	public static int finalDay;

	// 다녀올 날
	public static int timetravelDay;
	// 이벤트 시작 날짜
	public static int eventDay;
	public static int timeTravelCost;
	public static int achievementDia;
	public static float gameSpeed_normal = 1.0f;
	public static float gameSpeed_slow = 0.3f;
	/// <summary>
	/// Awake assigns 10 again, so this initializer only matters for reads made before Awake.
	/// </summary>
	public static int maxScratchCard = 10;
	public static float citizenProbability = 30.0f;


	public int initRuneLevel;

	public BigNumbers.BigNumber initGold;
	public BigNumbers.BigNumber initDiamond;
	public BigNumbers.BigNumber initZombieBrain;
	public BigNumbers.BigNumber[] initDNA;
	public int initSpecialPoint;
	public int initRunePoint;
	public int initNormalScratchCard;
	public int initNormalScratchCardUseCount;
	public int initNormalScratchCardPrice;
	public int initPremiumScratchCard;
	public int initPremiumScratchCardUseCount;
	public int initPremiumScratchCardPrice;
	public en_goldZombie initGoldZombieCollection;
	public BigNumbers.BigNumber initClearTicket;
	public BigNumbers.BigNumber initManaPotion;
	public en_zwCloths initCloths;
	public en_zwAccessorys initAccessorys;
	public en_zwElectronics initElectronics;
	public en_zwHousehold initHousehold;
	public en_zwMedicines initMedicines;
	public en_zwFoods initFoods;
	public Dictionary<string, int> initZwCount;
	/// <summary>
	/// Filled in Awake with every ware of every category except the None and All members.
	/// </summary>
	public List<ZombieWareInfo> initZwCandidate;

	public en_boyZombie initBoyZombie;
	public en_girlZombie initGirlZombie;
	public en_dogZombie initDogZombie;
	public en_doctorZombie initDoctorZombie;
	public en_crazyZombie initCrazyZombie;
	public en_hungryZombie initHungryZombie;
	public en_boxerZombie initBoxerZombie;
	public en_giantZombie initGiantZombie;
	public en_hunchbackZombie initHunchbackZombie;

	public en_boyZombie initBoyZombieDia;
	public en_girlZombie initGirlZombieDia;
	public en_dogZombie initDogZombieDia;
	public en_doctorZombie initDoctorZombieDia;
	public en_crazyZombie initCrazyZombieDia;
	public en_hungryZombie initHungryZombieDia;
	public en_boxerZombie initBoxerZombieDia;
	public en_giantZombie initGiantZombieDia;
	public en_hunchbackZombie initHunchbackZombieDia;

	// 보상 로그인 일자 기록 (로그인처리)
	public int initLastGetCompensationDay;

	// 게이머 마스터 등급
	public en_gunnersGrade GRADEMASTERLEVEL;
	public int GRADESUBMASTERLEVEL;

	// 골드 좀비 출현 확률
	public static float goldZombieProbability;
	// 스크레치카드 출현 확률
	public static float scratchCardProbability;

	// 몬스터 종점
	public static float z_EndPosition;
	public static float x_maxPosition;
	public static float z_randPosition;

	// 버블 타이밍
	public static float durationBubble;

	// 견습생 응원 바
	public int initFeverCirtical;

	public static string gameDataName;

	// 해상도 높이 오차를 보정하기 위한 상수
	public static float heightOffset;
	// 해상도 넓이 오차를 보정하기 위한 상수
	public static Vector3 screenWidthOffset;

	void Awake()
	{
		clientVersion = 14;
		clearTutorial = false;
		clearPrologue = false;
		deletePrefs = false;
		initDay = 1;
		initWave = 1;
		finalDay = 365;
		timetravelDay = 11;
		eventDay = 20;
		initRuneLevel = 0;
		// The currency values are built by an explicit cast from the string "0".
		initGold = (BigNumbers.BigNumber)"0";
		initDiamond = (BigNumbers.BigNumber)"0";
		initZombieBrain = (BigNumbers.BigNumber)"0";
		// Five DNA slots; each slot is assigned zero explicitly rather than left at the array's
		// default element value.
		initDNA = new BigNumbers.BigNumber[5];
		for (int i = 0; i < initDNA.Length; i++)
		{
			initDNA[i] = (BigNumbers.BigNumber)"0";
		}
		initSpecialPoint = 0;
		initRunePoint = 0;
		initNormalScratchCard = 0;
		initNormalScratchCardUseCount = 0;
		initPremiumScratchCard = 0;
		initPremiumScratchCardUseCount = 0;
		initGoldZombieCollection = en_goldZombie.None;
		// Assigned from a long literal, relying on BigNumber's conversion from long, where the
		// fields above use a cast from a string.
		initClearTicket = 0L;
		initManaPotion = 0L;
		initCloths = en_zwCloths.None;
		initAccessorys = en_zwAccessorys.None;
		initElectronics = en_zwElectronics.None;
		initHousehold = en_zwHousehold.None;
		initMedicines = en_zwMedicines.None;
		initFoods = en_zwFoods.None;
		initZwCount = new Dictionary<string, int>();
		initZwCandidate = new List<ZombieWareInfo>();
		// Each category enum is walked with Enum.GetValues, skipping None and All. The candidate
		// list thus holds one entry per concrete ware, named by its enum member name and tagged
		// with its category. Adding a member to any of these enums adds a candidate with no change
		// here.
		foreach (en_zwCloths cloth in Enum.GetValues(typeof(en_zwCloths)))
		{
			if (cloth != en_zwCloths.None && cloth != en_zwCloths.All)
				initZwCandidate.Add(new ZombieWareInfo(cloth.ToString(), en_zombieWareType.CLOTHS));
		}
		foreach (en_zwAccessorys accessory in Enum.GetValues(typeof(en_zwAccessorys)))
		{
			if (accessory != en_zwAccessorys.None && accessory != en_zwAccessorys.All)
				initZwCandidate.Add(new ZombieWareInfo(accessory.ToString(), en_zombieWareType.ACCESSORYS));
		}
		foreach (en_zwElectronics electronic in Enum.GetValues(typeof(en_zwElectronics)))
		{
			if (electronic != en_zwElectronics.None && electronic != en_zwElectronics.All)
				initZwCandidate.Add(new ZombieWareInfo(electronic.ToString(), en_zombieWareType.ELECTRONICS));
		}
		foreach (en_zwHousehold household in Enum.GetValues(typeof(en_zwHousehold)))
		{
			if (household != en_zwHousehold.None && household != en_zwHousehold.All)
				initZwCandidate.Add(new ZombieWareInfo(household.ToString(), en_zombieWareType.HOUSEHOLD));
		}
		foreach (en_zwMedicines medicine in Enum.GetValues(typeof(en_zwMedicines)))
		{
			if (medicine != en_zwMedicines.None && medicine != en_zwMedicines.All)
				initZwCandidate.Add(new ZombieWareInfo(medicine.ToString(), en_zombieWareType.MEDICINES));
		}
		foreach (en_zwFoods food in Enum.GetValues(typeof(en_zwFoods)))
		{
			if (food != en_zwFoods.None && food != en_zwFoods.All)
				initZwCandidate.Add(new ZombieWareInfo(food.ToString(), en_zombieWareType.FOODS));
		}
		initBoyZombie = en_boyZombie.None;
		initGirlZombie = en_girlZombie.None;
		initDogZombie = en_dogZombie.None;
		initDoctorZombie = en_doctorZombie.None;
		initCrazyZombie = en_crazyZombie.None;
		initHungryZombie = en_hungryZombie.None;
		initBoxerZombie = en_boxerZombie.None;
		initGiantZombie = en_giantZombie.None;
		initHunchbackZombie = en_hunchbackZombie.None;
		initBoyZombieDia = en_boyZombie.None;
		initGirlZombieDia = en_girlZombie.None;
		initDogZombieDia = en_dogZombie.None;
		initDoctorZombieDia = en_doctorZombie.None;
		initCrazyZombieDia = en_crazyZombie.None;
		initHungryZombieDia = en_hungryZombie.None;
		initBoxerZombieDia = en_boxerZombie.None;
		initGiantZombieDia = en_giantZombie.None;
		initHunchbackZombieDia = en_hunchbackZombie.None;
		initLastGetCompensationDay = 0;
		initNormalScratchCardPrice = 15;
		initPremiumScratchCardPrice = 100;
		goldZombieProbability = 50.0f;
		scratchCardProbability = 0.25f;
		z_EndPosition = -5.5f;
		x_maxPosition = 0.7f;
		z_randPosition = 0.5f;
		durationBubble = 2.5f;
		gameDataName = "gamedatas";
		GRADEMASTERLEVEL = en_gunnersGrade.god;
		GRADESUBMASTERLEVEL = 29;
		initFeverCirtical = 15;
		timeTravelCost = 10;
		achievementDia = 5;
		maxScratchCard = 10;
	}

	void Start()
	{
		// Ratio of the UI root's design height to the real screen height in pixels. For example,
		// activeHeight 1280 on a screen 1920 pixels high gives about 0.667. Find returns null when
		// no object named "UI Root" is active, and this line then throws. Because this runs in
		// Start, every scene object has finished Awake before the lookup.
		heightOffset = GameObject.Find("UI Root").GetComponent<UIRoot>().activeHeight / (float)Screen.height;
		// Holds half the screen width and half the height, which is the screen centre in pixels. A
		// 1080×1920 screen gives (540, 960, 0).
		screenWidthOffset = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f);
		// Awake sets deletePrefs to false, so this block runs only if the flag is set true after
		// this object's Awake and before its Start.
		if (deletePrefs)
		{
			// DeleteAll wipes every stored key first. The two skip flags are then written as 0,
			// and Save flushes them to disk before the remaining keys are removed.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("prologueSkip", 0);
			PlayerPrefs.SetInt("battleTutoSkip", 0);
			PlayerPrefs.Save();
			PlayerPrefs.DeleteKey("CouponPopup");
			PlayerPrefs.DeleteKey("TodayCheck");
			PlayerPrefs.DeleteKey("TodayDate");
			PlayerPrefs.DeleteKey("musicOnOff");
			PlayerPrefs.DeleteKey("sfxOnOff");
		}
	}

}
