/*
 * Saves game progress as one encrypted PlayerPrefs string and loads it back. Save builds a fresh
 * AllData and calls its UpdateData. It then writes the object with BinaryFormatter, Base64-encodes
 * the bytes and stores them through EncryptedPlayerPrefs under ConfigGame.gameDataName. Load reads
 * that string and reverses the Base64 and binary steps. Gunnerdata, PlayData, SkillData and
 * StageData are [Serializable] snapshot classes whose UpdateData copies live values from the
 * Player, AdManager, StageController and other singletons into plain fields. Because they read
 * live singleton state, their UpdateData must run just before serialization for the saved data to
 * be current.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;



/// <summary>
/// Singleton that owns the save key and the Base64/BinaryFormatter conversions used by Save and
/// Load.
/// </summary>
public class GameDataManager : Singleton<GameDataManager>
{    
    void Awake()
    {
        // Keeps this object alive across scene loads, so one instance stays reachable for saving
        // from any scene.
        DontDestroyOnLoad(gameObject);
    }


    /********** 해당 파일 Save/Load 기능 ***********/

    public void Save() 
    {
        // A new snapshot is built on every save; UpdateData must run before Serialize or the
        // stored object would hold only default field values.
        AllData allData = new AllData();
        allData.UpdateData();

        EncryptedPlayerPrefs.SetString(ConfigGame.gameDataName, Serialize(allData));
        // PlayerPrefs.Save writes the stored prefs to disk now instead of at application quit, so
        // progress survives a crash after this call.
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Stores a caller-built AllData as it is: UpdateData is not called, and PlayerPrefs.Save is
    /// not called either, so the caller controls the disk flush.
    /// </summary>
    public void Save(AllData allData)
    {
        EncryptedPlayerPrefs.SetString(ConfigGame.gameDataName, Serialize(allData));
    }

    public AllData Load()
    {
        // A null string returns null at the end of the method. An empty string also ends as null,
        // because Deserialize returns default(AllData) for it.
        string dataString = EncryptedPlayerPrefs.GetString(ConfigGame.gameDataName);
        if (dataString != null)
        {
          return  Deserialize<AllData>(dataString);
        }

        return null;

    }

    public void DeleteData()
    {
        // Removes the PlayerPrefs entry named ConfigGame.gameDataName and does nothing when no
        // such key exists.
        if (PlayerPrefs.HasKey(ConfigGame.gameDataName))
        {
            PlayerPrefs.DeleteKey(ConfigGame.gameDataName);
        }  
    }


    /***************** private/public 함수 ********************/

    public static string Serialize(object obj)
    {
        // Base64 turns the binary bytes into text so they can be stored as a prefs string. For
        // example, 10 serialized bytes become ceil(10/3)*4 = 16 characters.
        using (MemoryStream memoryStream = new MemoryStream())
        {
            IFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Serialize(memoryStream, obj);
            memoryStream.Flush();
            memoryStream.Position = 0;
            return Convert.ToBase64String(memoryStream.ToArray());
        }
    }

    public static T Deserialize<T>(string dataString)
    {
        // A null or empty input returns default(T): null for a reference type such as AllData, or
        // a zero-filled value for a struct.
        if ((dataString != null) && (dataString != String.Empty))
        {
            // FromBase64String throws FormatException on text that is not valid Base64. The cast
            // at the return throws InvalidCastException if the stored object is not a T.
            byte[] byteData = Convert.FromBase64String(dataString);
            using (MemoryStream memoryStream = new MemoryStream(byteData))
            {
                IFormatter formatter = new BinaryFormatter();
                memoryStream.Seek(0, SeekOrigin.Begin);

                return (T)formatter.Deserialize(memoryStream);
         
            }
        }
        else
        {
            return default(T);
        }
    }


    /// <summary>
    /// Counterpart of ObjectToByteArray that takes raw bytes with no Base64 step and no null or
    /// empty check, so a null array throws when the MemoryStream is created.
    /// </summary>
    public static T Deserialize<T>(byte[] byteData)
    {
        using (MemoryStream memoryStream = new MemoryStream(byteData))
        {
            IFormatter formatter = new BinaryFormatter();
            memoryStream.Seek(0, SeekOrigin.Begin);

            return (T)formatter.Deserialize(memoryStream);

        }
    }


    /// <summary>
    /// Produces the same bytes as Serialize but returns them unencoded, as input for the byte-array
    /// Deserialize overload.
    /// </summary>
    public byte[] ObjectToByteArray(object obj)
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            IFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Serialize(memoryStream, obj);
            memoryStream.Flush();                   
            memoryStream.Position = 0;
            return memoryStream.ToArray();
        }
    }

}




/// <summary>
/// Snapshot of every gunner in Player.listGunner, one gunnerSave struct per gunner.
/// </summary>
[System.Serializable]
public class Gunnerdata
{
    [System.Serializable]
    public struct gunnerSave
    {

        public en_gunnersGrade grade;
        public int grade_sub;
        public int level;
        public int level_Stats;
        public int level_damage;
        public int level_healthPoint;
        public int level_reloadTime;
        public int level_shotInterval;
        public int level_splashArea;
        public int level_rounds;

   
        public int level_accuracy;
        public int level_criticalDMG;
        /// <summary>
        /// Health is kept as a string so any source type can be stored through ToString.
        /// </summary>
        public string currentHealthPoint;
        public int current_ammo;
        public float current_feverGage;
    }

    public gunnerSave[] gunnerSaveArr;

    public void UpdateData()
    {
        List<Gunner> _gunners = Singleton<Player>.GetInstance.listGunner;
        // The array is rebuilt at the list's current size on each call. Element i mirrors
        // listGunner[i], so restoring depends on the list keeping the same order.
        this.gunnerSaveArr = new gunnerSave[_gunners.Count];

        for (int i = 0; i < this.gunnerSaveArr.Length; i++)
        {
            this.gunnerSaveArr[i].grade = _gunners[i].grade;
            this.gunnerSaveArr[i].grade_sub = _gunners[i].grade_sub;
            this.gunnerSaveArr[i].level = _gunners[i].level;
            this.gunnerSaveArr[i].level_Stats = _gunners[i].level_Stats;
            this.gunnerSaveArr[i].level_damage = _gunners[i].level_damage;
            this.gunnerSaveArr[i].level_healthPoint = _gunners[i].level_healthPoint;
            this.gunnerSaveArr[i].level_reloadTime = _gunners[i].level_reloadTime;
            this.gunnerSaveArr[i].level_shotInterval = _gunners[i].level_shotInterval;
            this.gunnerSaveArr[i].level_splashArea = _gunners[i].level_splashArea;
            this.gunnerSaveArr[i].level_rounds = _gunners[i].level_rounds;

            this.gunnerSaveArr[i].level_accuracy = _gunners[i].level_accuracy;

            this.gunnerSaveArr[i].level_criticalDMG = _gunners[i].level_criticalDMG;
           
            // A null health value is saved as "0" rather than calling ToString on null, which
            // would throw.
            if (object.Equals(_gunners[i].currentHealthPoint, null))
                this.gunnerSaveArr[i].currentHealthPoint = "0";
            else
                this.gunnerSaveArr[i].currentHealthPoint = _gunners[i].currentHealthPoint.ToString();

            this.gunnerSaveArr[i].current_ammo = _gunners[i].current_ammo;
            this.gunnerSaveArr[i].current_feverGage = _gunners[i].current_feverGage;
            
        }
    }

}


/// <summary>
/// Snapshot of the three ad cooldown end values and their cooldown flags, copied from AdManager.
/// </summary>
[System.Serializable]
public class PlayData
{
    // 광고
    public long Ad_diamondCool_end_sec;
    public long Ad_scratchCardCool_end_sec;
    public long Ad_goldCool_end_sec;

    public bool isCool_Ad_Diamond = false;
    public bool isCool_Ad_ScratchCard = false;
    public bool isCool_Ad_Gold = false;
    
    //================================================== 

    public void UpdateData()
    {
        AdManager adManager = Singleton<AdManager>.GetInstance;

        this.Ad_diamondCool_end_sec = adManager.Ad_diamondCool_end_sec;
        this.Ad_scratchCardCool_end_sec = adManager.Ad_scratchCardCool_end_sec;
        this.Ad_goldCool_end_sec = adManager.Ad_goldCool_end_sec;

        this.isCool_Ad_Diamond = adManager.isCool_Ad_Diamond;
        this.isCool_Ad_ScratchCard = adManager.isCool_Ad_ScratchCard;
        this.isCool_Ad_Gold = Singleton<AdManager>.GetInstance.isCool_Ad_Gold;

    }
}


/// <summary>
/// Snapshot of Player.listSkill plus the player's skill-related upgrade levels.
/// </summary>
[System.Serializable]
public class SkillData
{
    [System.Serializable]
    public struct skillSave
    {
        public int level;
        public en_status status;
        public long skillEndTime;
        public long skillCoolEndTime;
    }

    public skillSave[] skillSaveArr;
    public int maxManaLevel;
    public int manaRecoveryLevel;
    public int dragSkillCoolLevel;
    public int touchSkillCoolLevel;
    public int skillDurationLevel;

    public void UpdateData()
    {
        List<Skill> _skills = Singleton<Player>.GetInstance.listSkill;
        // One skillSave per skill in list order; index i must match listSkill[i] when the data is
        // read back.
        this.skillSaveArr = new skillSave[_skills.Count];
        for (int i = 0; i < this.skillSaveArr.Length; i++)
        {
            this.skillSaveArr[i].level = _skills[i].level;
            this.skillSaveArr[i].status = _skills[i].status;
            this.skillSaveArr[i].skillEndTime = _skills[i].skillEndTime;
            this.skillSaveArr[i].skillCoolEndTime = _skills[i].skillCoolEndTime;
        }

        // These five levels are stored on Player itself, not on each Skill, so they are kept
        // outside the array.
        this.maxManaLevel = Singleton<Player>.GetInstance.maxManaLevel;
        this.manaRecoveryLevel = Singleton<Player>.GetInstance.manaRecoveryLevel;
        this.dragSkillCoolLevel = Singleton<Player>.GetInstance.dragSkillCoolLevel;
        this.touchSkillCoolLevel = Singleton<Player>.GetInstance.touchSkillCoolLevel;
        this.skillDurationLevel = Singleton<Player>.GetInstance.skillDurationLevel;
    }

}



/// <summary>
/// Snapshot of stage progress, currencies, collections and menu state, gathered from
/// StageController, Player and several other singletons.
/// </summary>
[System.Serializable]
public class StageData 
{

    public int highestDay;
    public int day;
    public int killZombieCount;
    public int waveKillZombieCount;
    public int zombieSpawnCount;
    public int currentWave;
    /// <summary>
    /// Entries hold object values, so everything placed in these dictionaries must itself be
    /// serializable for BinaryFormatter to succeed.
    /// </summary>
    public List<Dictionary<string, object>> listSpawnSeq;
    public List<Dictionary<string, object>> listStageZombie;
    public bool isBossDead;
    public Dictionary<string, bool> achievement;
    public bool isHitDay;
    public bool isWaveSpawnComplete;
    public en_mode gameMode;
    public int ratingVersion;


    //Player
    #region StageController
    public string gold;
	/// <summary>
	/// Counts are kept as strings, filled through ToIntString in UpdateData, rather than as numeric
	/// fields.
	/// </summary>
	public string diamond;
	public string zombieBrain; // 좀비 뇌
	public string[] gunnerDNA;
	public string specialPoint; // 특수 포인트
    public string runePoint; // 무기강화 포인트

    public string normalScratchCard; // 일반 스크래치
    public string normalScratchCardUseCount; // 일반 스크래치 사용횟수

    public string premiumScratchCard; // 고급 스크래치
    public string premiumScratchCardUseCount; // 고급 스크래치 사용횟수

    public en_goldZombie goldZombieCollection; // 골드좀비 컬렉션
    public string clearTicket; // 킬버틴
    public string manaPotion; // 마나포션
    public string currentMana;
    public string couponCode; // 쿠폰 코드

    // 좀비웨어 정보
    public en_zwCloths zwCloths;
    public en_zwAccessorys zwAccessorys;
    public en_zwElectronics zwElectronics;
    public en_zwHousehold zwHousehold;
    public en_zwMedicines zwMedicines;
    public en_zwFoods zwFoods;
    public Dictionary<string, int> zwCount; // 좀비웨어 상자 카운트
    public List<ZombieWareInfo> zwCandidate; // 좀비웨어 후보군

    //좀비 수집
    public en_boyZombie zlBoyZombie;
    public en_girlZombie zlGirlZombie;
    public en_dogZombie zlDogZombie;
    public en_doctorZombie zlDoctorZombie;
    public en_crazyZombie zlCrazyZombie;
    public en_hungryZombie zlHungryZombie;
    public en_boxerZombie zlBoxerZombie;
	public en_giantZombie zlGiantZombie;
    public en_hunchbackZombie zlHunchbackZombie;

    //다이아 사용 좀비 수집
    public en_boyZombie zlBoyZombieDia;
    public en_girlZombie zlGirlZombieDia;
    public en_dogZombie zlDogZombieDia;
    public en_doctorZombie zlDoctorZombieDia;
    public en_crazyZombie zlCrazyZombieDia;
    public en_hungryZombie zlHungryZombieDia;
    public en_boxerZombie zlBoxerZombieDia;
    public en_giantZombie zlGiantZombieDia;
    public en_hunchbackZombie zlHunchbackZombieDia;

    // 보상 관련
    public int lastGetCompensationDay; // 마지막 보상 받은 날짜

    // 핸드폰 배터리 절약 모드 사용 할지 여부
    public bool isShildON;

    public long gameExitTime;

    // 손가락
    public int fingerlevel;

    // 업적
    public Dictionary<string, string[]> achivementDict;

    // 게시판
    public Dictionary<int, string> readPostList;
    #endregion


    public void UpdateData()
    {


        // The controller is fetched once. Day is clamped to at least 1: a currentDay of 0 or -2
        // saves 1, while 7 saves 7.
        StageController sc = Singleton<StageController>.GetInstance;
        // StageController
        this.day = sc.currentDay <= 0 ? 1 : sc.currentDay;
        this.highestDay = sc.highestDay;
        this.killZombieCount = sc.killZombieCount;
        this.waveKillZombieCount = sc.waveKillZombieCount;
        this.zombieSpawnCount = sc.zombieSpawnCount;
        this.currentWave = sc.currentWave;
        this.isBossDead = sc.isBossDead;
        // These are reference assignments, so the snapshot points at the controller's own list and
        // dictionary objects rather than copies.
        this.listSpawnSeq = sc.listSpawnSeq;
        this.achievement = sc.achievement;
        this.isHitDay = sc.isHitDay;
        this.isWaveSpawnComplete = sc.isWaveSpawnComplete;

        // 모드에 따라 분기
        this.gameMode = sc.gameMode;

        // 준공버전이면.
        this.ratingVersion = sc.ratingVersion;

        // ZombieController - 일반모드 일때만 저장
        this.listStageZombie = new List<Dictionary<string, object>>();

        // Only NORMAL mode records the living stage zombies, each through its SetSaveZombieDict.
        // Other modes leave listStageZombie as an empty list, not null.
        if (sc.gameMode == en_mode.NORMAL)
        {
			for (int i = 0; i < Singleton<ZombieController>.GetInstance.ListStageZombiesCompo.Count; i++)
				this.listStageZombie.Add(Singleton<ZombieController>.GetInstance.ListStageZombiesCompo[i].SetSaveZombieDict());
		}
		
		Player player = Singleton<Player>.GetInstance;
        this.gold = player.gold.ToIntString();
        this.diamond = player.diamond.ToIntString();
        this.zombieBrain = player.zombieBrain.ToIntString();
        // The array matches the player's gunnerDNA length. Each element goes through ToString,
        // while most other counts use ToIntString.
        this.gunnerDNA = new string[player.gunnerDNA.Length];

        for (int i = 0; i < this.gunnerDNA.Length; i++)
        {
            this.gunnerDNA[i] = player.gunnerDNA[i].ToString();
        }

        // The specialPoint field is filled from Player.skillPoint.
        this.specialPoint = player.skillPoint.ToIntString();
        this.runePoint = player.runePoint.ToIntString();

        this.normalScratchCard = player.normalScratchCard.ToIntString();
        this.normalScratchCardUseCount = player.normalScratchCardUseCount.ToIntString();
        this.premiumScratchCard = player.premiumScratchCard.ToIntString();
        this.premiumScratchCardUseCount = player.premiumScratchCardUseCount.ToIntString();
        
        this.goldZombieCollection = player.goldZombieCollection;
        this.clearTicket = player.clearTicket.ToIntString();
        this.manaPotion = player.manaPotion.ToIntString();
        // Current mana comes from the SkillMana singleton, not from Player.
        this.currentMana = Singleton<SkillMana>.GetInstance.GetCurrentMana().ToString();
        this.couponCode = player.couponCode;

        // 좀비웨어 정보
        this.zwCloths = player.zwCloths;
        this.zwAccessorys = player.zwAccessorys;
        this.zwElectronics = player.zwElectronics;
        this.zwHousehold = player.zwHousehold;
        this.zwMedicines = player.zwMedicines;
        this.zwFoods = player.zwFoods;
        // zwCount and zwCandidate are shared references to the player's own collections, like the
        // stage lists above.
        this.zwCount = player.zwCount;
        this.zwCandidate = player.zwCandidate;

        //1~3레벨
        this.zlBoyZombie = player.zlBoyZombie;
        this.zlGirlZombie = player.zlGirlZombie;
        this.zlDogZombie = player.zlDogZombie;
        this.zlDoctorZombie = player.zlDoctorZombie;
        this.zlCrazyZombie = player.zlCrazyZombie;
        this.zlHungryZombie = player.zlHungryZombie;
        this.zlBoxerZombie = player.zlBoxerZombie;
        this.zlGiantZombie = player.zlGiantZombie;
        this.zlHunchbackZombie = player.zlHunchbackZombie;

        //다이아 사용 1~3레벨
        this.zlBoyZombieDia = player.zlBoyZombieDia;
        this.zlGirlZombieDia = player.zlGirlZombieDia;
        this.zlDogZombieDia = player.zlDogZombieDia;
        this.zlDoctorZombieDia = player.zlDoctorZombieDia;
        this.zlCrazyZombieDia = player.zlCrazyZombieDia;
        this.zlHungryZombieDia = player.zlHungryZombieDia;
        this.zlBoxerZombieDia = player.zlBoxerZombieDia;
        this.zlGiantZombieDia = player.zlGiantZombieDia;
        this.zlHunchbackZombieDia = player.zlHunchbackZombieDia;

        this.lastGetCompensationDay = player.lastGetCompensationDay;

        this.isShildON = player.isShildON;
        
        // When the reward has been used, the exit time is reset to now in DateTime ticks. These
        // are 100-nanosecond units of local time, so one second equals 10,000,000 ticks.
        bool used = Singleton<Player>.GetInstance.rewardCompo.isRewardUse;
        if(used == true)
        {
            this.gameExitTime = DateTime.Now.Ticks;
        }
        else
        {
            // Otherwise the exit time already held by Player is kept unchanged. After this, the
            // finger level, the achievements converted to string arrays and the read-post list are
            // copied from their own singletons.
            this.gameExitTime = Singleton<Player>.GetInstance.gameExitTime;
        }


        // 손가락
        this.fingerlevel = Singleton<Finger>.GetInstance.level;

        // 업적
        this.achivementDict = Singleton<AchievementsManager>.GetInstance.ChangeBigToStingAchive(Singleton<AchievementsManager>.GetInstance.achivementDict);

        // 게시판
        this.readPostList = Singleton<PostManager>.GetInstance.GetReadList();

    }



}
