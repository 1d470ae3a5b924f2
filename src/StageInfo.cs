/*
 * Builds each day's stage data: how many zombies each wave holds, which types and variation
 * numbers appear, their combat stats, and whether a boss, a gold zombie and which background are
 * used. GetZombieList drives it. It first calls zombieRandTable, which builds three shuffled waves
 * of default and special types and fills zombieVariationList in the same order. It then turns each
 * entry into a dictionary whose stats come from per-type tables indexed by the enum value, and may
 * insert a boss entry. Clothing counts on the Player singleton shrink the waves and raise the
 * gold-zombie chance.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageInfo : MonoBehaviour 
{
    /// <summary>
    /// Filled by zombieRandTable in the same order as the type list it returns, so index i is the
    /// variation number of the i-th zombie. It is rebuilt on every call, so it must be read only
    /// after that call.
    /// </summary>
    List<int> zombieVariationList;

    readonly int WAVE_COUNT = 3;
    readonly int WAVE_ZOMBIE_COUNT = 30;
    readonly int APPEAR_BOSS_DAY = 5;


    /// <summary>
    /// Shares of the three default types (main, main+1, main+2) for each wave in GetRandZombieType.
    /// Each row sums to 1, and the wave 3 row also serves any wave number above 3.
    /// </summary>
    float[] defaultRandArrWave1 = new float[] {1.0f, 0.0f, 0.0f};
    float[] defaultRandArrWave2 = new float[] {0.8f, 0.2f, 0.0f};
    float[] defaultRandArrWave3 = new float[] {0.6f, 0.2f, 0.2f};

    //Wave개수는 고정값으로 하지만 event로 보스몹이 웨이브로 나올 수도?
    public int GetWaveCount (int day)
    {
        // The day is not used, so every stage has the same number of waves.
        return WAVE_COUNT;
    }


    public int GetWaveZombieCount (int wave)
    {
        // A missing Underwear key or a count of zero keeps the full 30 zombies per wave.
        if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwCloths.Underwear.ToString()))
        {
            int count = Singleton<Player>.GetInstance.zwCount[en_zwCloths.Underwear.ToString()];
            
            if (count != 0)
            {
                // Each owned Underwear item lowers the wave size, with two more taken off on top;
                // for example count 3 gives 30 - 5 = 25.
                return WAVE_ZOMBIE_COUNT - (count + 2);
            }
        }

        return WAVE_ZOMBIE_COUNT;
    }


    public float GetSpawnInterval (int day)
    {
        float[] gameLoop = new float[] {1, 1, 0.7f, 1, 1, 1, 0.7f, 1, 1, 1};

        float diff = 0.5f + 0.5f * Mathf.Pow(0.99f, day);

        float interval = gameLoop[day % 10] * diff * WAVE_COUNT;

        // Whatever the day, the interval returned is 3 seconds.
        interval = 3f;

        return interval;
    }


    //Wave에 해당되는 좀비마리수 계산
    public int GetTotalZombieCount (int day)
    {
        int totalZombieCount = 0;
        
        // Sums the three wave sizes: 90 with no Underwear, or 75 with an Underwear count of 3. The
        // wave argument does not change the size.
        for (int i = 0; i < WAVE_COUNT; i++)
        {
            totalZombieCount += GetWaveZombieCount(i + 1);
        }

        return totalZombieCount;
    }


    public List<Dictionary<string, object>> GetZombieList (int day)
    {
        List<Dictionary<string, object>> zombieAllList = new List<Dictionary<string, object>>();
        // Must run before the loop, because it also rebuilds zombieVariationList, which the loop
        // reads by the same index.
        List<en_zombieType> zombieList = zombieRandTable(day);

        bool isGoldStage = IsGoldZombieStage();
        int goldNum = -1;
        bool isGoldZombie = false;

        if (isGoldStage)
        {
            // One index among all normal zombies becomes the gold zombie. Otherwise goldNum stays
            // -1, so no index matches.
            goldNum = Random.Range(0, zombieList.Count);
        }

        for (int i = 0; i < zombieList.Count; i++)
        {
            var zombieStat = new Dictionary<string, object>();
            
            if (i == goldNum)
            {
                isGoldZombie = true;
                // The gold zombie gets variation 0, but its speed, attack, HP, delay and gold
                // below still come from the type drawn at this index.
                zombieStat.Add("zombieType", en_zombieType.GoldZombie);
                zombieStat.Add("zombieNumber", 0);
            }
            else
            {
                isGoldZombie = false;
                zombieStat.Add("zombieType", zombieList[i]);
                zombieStat.Add("zombieNumber", zombieVariationList[i]);
            }
            
            //Zombie Speed, attackPoint, Hp, attackDelay, alive, aroundPlace, zombieGold는 zombieType에 의해 영향 받음
            //좀비 공격속도, 공격력, 체력 by 종류
            zombieStat.Add("moveSpeed", GetZombieSpeed(day, zombieList[i], false));
            zombieStat.Add("attackPoint", GetZombieAp(day, zombieList[i], false));

            BigNumbers.BigNumber hp = GetZombieHp(day, zombieList[i], false);

            zombieStat.Add("healthPoint", hp.ToString());
            zombieStat.Add("currentHealthPoint", hp.ToString());
            // The knockback thresholds are 1%, 25% and 50% of full HP, stored as strings like the
            // HP itself.
            zombieStat.Add("firstKnockbackThreshold", (hp * 0.01f).ToString());
            zombieStat.Add("secondKnockbackThreshold", (hp * 0.25f).ToString());
            zombieStat.Add("thirdKnockbackThreshold", (hp * 0.5f).ToString());
            zombieStat.Add("attackDelay", GetZombieAttackDelay(day, zombieList[i], false));
            
            zombieStat.Add("zombiePlace", 1);
            
            zombieStat.Add("zombieGold", GetZombieGold(day, zombieList[i], false));
            zombieStat.Add("zombiePosition", "0_0_0");
            zombieStat.Add("isBoss", false);
            zombieStat.Add("isGoldZombie", isGoldZombie);
            
            zombieAllList.Add(zombieStat);
        }

        if (GetIsBossStae(day))
        {
            en_zombieType bossType = GetBossType(day);

            var bossStat = new Dictionary<string, object>();

            bossStat.Add("zombieType", bossType);
            bossStat.Add("zombieNumber", GetBossZombieVariation(day));

            bossStat.Add("moveSpeed", GetZombieSpeed(day, bossType, true));
            bossStat.Add("attackPoint", GetZombieAp(day, bossType, true));
         

            BigNumbers.BigNumber bossHp = GetZombieHp(day, bossType, true);

            bossStat.Add("healthPoint", bossHp.ToString());
            bossStat.Add("currentHealthPoint", bossHp.ToString());
            bossStat.Add("firstKnockbackThreshold", (bossHp * 0.01f).ToString());
            bossStat.Add("secondKnockbackThreshold", (bossHp * 0.25f).ToString());
            bossStat.Add("thirdKnockbackThreshold", (bossHp * 0.5f).ToString());

            bossStat.Add("attackDelay", GetZombieAttackDelay(day, bossType, true));
            bossStat.Add("zombiePlace", 1);
            bossStat.Add("zombieGold", GetZombieGold(day, bossType, true));
            bossStat.Add("zombiePosition", "0_0_0");
            bossStat.Add("isBoss", true);
            bossStat.Add("isGoldZombie", false);

            // With no Underwear this is 90 - 30 = 60, so the boss goes in just before the first
            // zombie of the third wave. An Underwear count of 3 gives 75 - 25 = 50.
            int index = GetTotalZombieCount(day) - GetWaveZombieCount(WAVE_COUNT);
            zombieAllList.Insert(index, bossStat);
        }

        return zombieAllList;
    }
    
    
    public string GetZombieHp (int day, en_zombieType zombieType, bool isBoss = false)
    {
        // Even days after day 1 reuse the previous odd day, so days 1 and 2 share HP, as do days 3
        // and 4.
        if (day > 1 && day % 2 == 0)
        {
            day --;
        }

        // Indexed by (int)zombieType, so the type's enum value must stay within the ten entries.
        float[] typePower = new float[] {1, 0.8f, 0.6f, 1.1f, 1.1f, 1.3f, 1.2f, 1.3f, 2, 5};
        BigNumbers.BigNumber difficulty = 1.4 + day * 0.00035f;
        // HP grows geometrically as 5 × difficulty^(day − 1), cut to a whole number, so day 1
        // gives 5. The type factor then applies, times 15 for a boss.
        BigNumbers.BigNumber hp = (5 * difficulty.Pow(day - 1)).ToIntString();
        BigNumbers.BigNumber zombieHp = hp * typePower[(int)zombieType] * (isBoss ? 15 : 1);

        return zombieHp.ToString();
    }

    
    public float GetZombieSpeed (int day, en_zombieType zombieType, bool isBoss)
    {
        float[] typePower = new float[] {1, 1.25f, 2.5f, 0.7f, 0.6f, 0.5f, 0.7f, 1, 0.35f, 1};
        
        float speed = 0.3f;
        // Base speed 0.3 is scaled by type, so type 2 gives 0.75. A boss moves at 60% of its
        // type's speed.
        float zombieSpeed = speed * typePower[(int)zombieType] * (isBoss ? 0.6f : 1f);
        
        
        return zombieSpeed;
    }

    
    public string GetZombieGold (int day, en_zombieType zombieType, bool isBoss = false)
    {
        float[] goldVariation = new float[] {1, 1, 0.5f, 1.2f, 1.3f, 2.5f, 1.8f, 1.8f, 2f, 10f};

        BigNumbers.BigNumber baseGold = GetBaseGold(day);
        // Gold is the day's base gold times the type factor, times 100 for a boss.
        BigNumbers.BigNumber gold = baseGold * goldVariation[(int)zombieType] * (isBoss ? 100 : 1);
        
        return gold.ToString();
    }

    public BigNumbers.BigNumber GetBaseGold(int day)
    {
        BigNumbers.BigNumber difficulty = 1.6;
        // Computes 5 × 1.6^(day − 1) as a whole number, so day 1 gives 5 and day 2 gives 8.
        BigNumbers.BigNumber baseGold = (5 * difficulty.Pow(day - 1)).ToIntString();
        return baseGold;
    }

    
    string GetZombieAp (int day, en_zombieType zombieType, bool isBoss)
    {
        float[] apVariation = new float[] {1.0f, 1.2f, 0.5f, 0.8f, 0.5f, 1.5f, 1.5f, 1.8f, 2, 0.5f};

        BigNumbers.BigNumber hp = 10f;
        // Attack is day × 0.04 × 10, rounded, then times the type factor. Day 10 gives 4 before
        // the factor.
        BigNumbers.BigNumber ap = ((BigNumbers.BigNumber)(day * 0.04f) * hp).Round(0) * apVariation[(int)zombieType];

        return ap.ToString();
    }
    
    // 좀비 타입에 따른 공격속도
    float GetZombieAttackDelay (int day, en_zombieType zombieType, bool isBoss)
    {
        float[] attackSpdVariation = new float[] {1, 0.8f, 2f, 1.2f, 1, 0.6f, 2.5f, 0.4f, 1.5f, 1.0f};
        
        // The delay depends only on the type, looked up by its enum value.
        float attackDelay = attackSpdVariation[(int)zombieType];
        
        return attackDelay;
    }

    // 2웨이브 스테이지에서는 보스 웨이브가 무조건 없고
    // 3웨이브 스테이지에서는 보스 웨이브의 나올 확률이 있다.
    // 일단은 3 r=웨이브 스테이지로 가자
    // 5 - 10 - 15 - 20 - 25 - 30 - 35 - 40

    public bool GetIsBossStae (int day)
    {
        // day % 5 + 1 == 1 holds exactly when day is a multiple of 5, so bosses come on days 5,
        // 10, 15 and so on. WAVE_COUNT is 3, so the first test always passes.
        if (WAVE_COUNT >= 2 && day % APPEAR_BOSS_DAY + 1 == 1)
        {
            return true;
        }

        return false;
    }


    public en_bgType GetBGName (int day)
    {
        if (day >= ConfigGame.finalDay)
        {
            return en_bgType.Office;
        }

        // The background changes every five days and the cycle repeats after ten steps: days 1–5
        // give 0, days 6–10 give 1, and day 51 wraps back to 0. Days at or past
        // ConfigGame.finalDay always use Office.
        int bgIndex = (day - 1) / 5 % 10;

        return (en_bgType)bgIndex;
    }

    //Gold 좀비 스테이지 확률
    bool IsGoldZombieStage ()
    {
        //추가구매 컨텐츠와 관련, ALL6(SKIN_GOLD_SET) 라면 항상 false
        if (Singleton<Player>.GetInstance.goldZombieCollection == en_goldZombie.All)
        {
            return false;
        }

        if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwCloths.Tuxedo.ToString()))
        {
            int value = Singleton<Player>.GetInstance.zwCount[en_zwCloths.Tuxedo.ToString()];
            
            // goldZombieProbability is a percentage, and each Tuxedo adds 5% of it. A value of 10
            // with 4 Tuxedos gives 0.1 × 1.2 = 0.12.
            if (Random.value < ConfigGame.goldZombieProbability * 0.01f * (1 + (0.05f * value)))
            {
                return true;
            }
        }
        else if (Random.value < ConfigGame.goldZombieProbability * 0.01f)
        {
            return true;
        }
        
        return false;
    }

    int[] GetZombieNum(int day)
    {
        int[] zNum = new int[2];

        // Special zombies per wave grow by 30 per 365 days, rounded. Day 100 gives round(8.22) = 8
        // special and 22 default, and the cap keeps the default share from going negative.
        zNum[0] = (int)Mathf.Round(day * (WAVE_ZOMBIE_COUNT/365f));
        
        if (zNum[0] >= WAVE_ZOMBIE_COUNT)
        {
            zNum[0] = WAVE_ZOMBIE_COUNT;
        }
        
        zNum[1] = WAVE_ZOMBIE_COUNT - zNum[0];

        
        return zNum;
    }


    public en_zombieType[] GetDefaultZombieType (int day)
    {
        // The main type cycles through enum values 0..4, one per five-day block of a 25-day cycle,
        // and days ending a block use the earlier block. Day 7 gives types 1, 2, 3 and day 5 gives
        // 0, 1, 2. Day 25 gives -1, wrapped to 4, so it yields 4, 0, 1.
        int mainVar = (day % 25) / 5;
        
        //day가 5, 10, 15, 20, 25일 차에서 전에 해당하는 좀비로 전부 바꿈
        if ((day % 25) % 5 == 0)
        {
            mainVar --;
        }
        
        if (mainVar < 0)
        {
            mainVar = 4;
        }
        
        //주력종 + 1
        int subVar1 = mainVar + 1;
        
        if (subVar1 > 4)
        {
            subVar1 = 0;
        }
        
        //주력종 + 2
        int subVar2 = subVar1 + 1;
        
        if (subVar2 > 4)
        {
            subVar2 = 0;
        }

        return new en_zombieType[] { (en_zombieType)mainVar, (en_zombieType)subVar1, (en_zombieType)subVar2 };
    }


    int[] GetDefaultZombieVariation (int day)
    {
        // Shifts to zero-based so that day 25 still falls in the first 25-day cycle.
        day--;

        int[] defaultZombieVariations = new int[WAVE_COUNT];

        // All three start at the cycle number. The second type's variation rises by one in the
        // last five days of a cycle and the third's in the last ten. Day 41 (40) gives 1, 1, 2 and
        // day 46 (45) gives 1, 2, 2; values are capped at 12.
        defaultZombieVariations[0] = day / 25;
        defaultZombieVariations[1] = defaultZombieVariations[0];
        defaultZombieVariations[2] = defaultZombieVariations[0];

        if ((day % 25) >= 20)
        {
            defaultZombieVariations[1] ++;
        }
        
        if ((day % 25) >= 15)
        {
            defaultZombieVariations[2] ++;
        }
        
        for (int i = 0; i < defaultZombieVariations.Length; i ++)
        {
            if (defaultZombieVariations[i] > 12)
            {
                defaultZombieVariations[i] = 12;
            }
        }
        
        return defaultZombieVariations;
    }

    
    public en_zombieType GetBossType (int day)
    {
        en_zombieType bossType = en_zombieType.GoldZombie;
        // Boss days are multiples of 5, so day % 45 is 5..40 or 0. (v − 1) / 5 maps 5..40 to types
        // 0..7, so day 10 gives type 1, and 0 (days 45, 90, …) picks HunchbackZombie.
        int bossVariation = day % 45;
        
        if (bossVariation == 0)
        {
            bossType = en_zombieType.HunchbackZombie;
        }
        else
        {
            bossType = (en_zombieType)((bossVariation - 1) / 5);
        }

        return bossType;
    }

    int GetBossZombieVariation (int day)
    {
        int minBossVariation = 5;    // 보스의 변형은 최소 5.1 은 최대 5.13
        
        // Rises by one every 45 days from 5: day 5 gives 5 and day 46 gives 6. Above 12 (from day
        // 361) it drops back to 5.
        int bossVariation = minBossVariation + (day - 1) / 45;
        
        if (bossVariation > 12)
        {
            bossVariation = minBossVariation;
        }
        
        return bossVariation;
    }

    // 일반좀비를 만들때마다 de
    // faultZombieType이 섞여있는 spawn중 defaultZombieType의 분포를 조절하여 리턴
    List<en_zombieType> GetRandZombieType (en_zombieType [] zombieType, int wave, bool isSpecial, int zombieCount)
    {
        List<en_zombieType> zombieTypeList = new List<en_zombieType>();

        float[] zombieRandTable;
        
        // zombieRandTable.length와 zombieType.length는 무조건 일치해야한다.
        if (isSpecial)
        {
            for (int i = 0; i < zombieCount; i++)
            {
                // Integer Random.Range excludes the top value, so special zombies are types 5 to
                // 8.
                zombieTypeList.Add((en_zombieType)Random.Range(5, 9));
            }
        }
        else
        {
            switch (wave)
            {
                case 1:
                    zombieRandTable = defaultRandArrWave1;
                    break;
                case 2:
                    zombieRandTable = defaultRandArrWave2;
                    break;
                case 3:
                    zombieRandTable = defaultRandArrWave3;
                    break;
                default:
                    zombieRandTable = defaultRandArrWave3;
                    break;
            }
            
            // Each count is truncated, so the total can fall short. For 29 zombies in wave 2 this
            // gives 23 and 5, and the missing one is filled with the main type below. zombieType
            // must hold at least three types.
            int[] zNum = new int[3] { (int)(zombieRandTable[0] * zombieCount), (int)(zombieRandTable[1] * zombieCount), (int)(zombieRandTable[2] * zombieCount) };
            
            for(int i = 0; i < zNum.Length; i++)
            {
                for(int z = 0; z < zNum[i]; z++)
                {
                    zombieTypeList.Add(zombieType[i]);
                }
            }
            
            // 계산하는 중에 zombieCount와 일치하지 않을 수 있음. 이를 방지하여 탄생시킬 좀비를 항상 zombieCount로 맞추어줌.
            int lastZombie = zombieCount - zombieTypeList.Count;
            
            for(int i = 0; i < lastZombie; i++)
            {
                zombieTypeList.Add(zombieType[0]);
            }
        }
        
        return zombieTypeList;
    }

    List<en_zombieType> zombieRandTable (int day)
    {
        List<en_zombieType> mixedWave = new List<en_zombieType>();
        // A new list on each call, filled alongside mixedWave so both keep the same length and
        // order.
        zombieVariationList = new List<int>();

        // Every wave uses the same default and special counts, which add up to WAVE_ZOMBIE_COUNT,
        // so the result holds 90 entries.
        int defaultZombieNum = GetZombieNum(day)[1];
        int specialZombieNum = GetZombieNum(day)[0];

        en_zombieType [] defaultZombieType = GetDefaultZombieType(day);
        int [] defaultZombieVariation = GetDefaultZombieVariation(day);


        for (int i = 0; i < WAVE_COUNT; i++)
        {
            List<en_zombieType> defaultZombieTypeList = GetRandZombieType(defaultZombieType, i + 1, false, defaultZombieNum);
            // A null type array is fine here because the special branch never reads it.
            List<en_zombieType> specialZombieTypeList = GetRandZombieType(null, 0, true, specialZombieNum);

            for (int j = 0; j < specialZombieTypeList.Count; j++)
            {
                defaultZombieTypeList.Add(specialZombieTypeList[j]);
            }
            
            // 무작위로 섞음.
            defaultZombieTypeList = Singleton<GameUtil>.GetInstance.Shuffle(defaultZombieTypeList);
            
            for (int j = 0; j < defaultZombieTypeList.Count; j++)
            {
                mixedWave.Add(defaultZombieTypeList[j]);

                // Variation is matched by type after the shuffle. Special types 5..8 never equal
                // default types 0..4, so they get a random variation from 0 to 12.
                if (defaultZombieTypeList[j] == defaultZombieType[0])
                {
                    zombieVariationList.Add(defaultZombieVariation[0]);
                }
                else if (defaultZombieTypeList[j] == defaultZombieType[1])
                {
                    zombieVariationList.Add(defaultZombieVariation[1]);
                }
                else if (defaultZombieTypeList[j] == defaultZombieType[2])
                {
                    zombieVariationList.Add(defaultZombieVariation[2]);
                }
                else
                {
                    zombieVariationList.Add(Random.Range(0, 13));
                }
            }
        }
        
        return mixedWave;
    }
}
