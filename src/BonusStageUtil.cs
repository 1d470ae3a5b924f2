/*
 * Computes the bonus stage's gold rewards and zombie hp from the player's day count in Start. It
 * then hands out spawn positions, zombie types and sizes, and formats big numbers as short strings
 * with letter suffixes.
 */
using UnityEngine;

public class BonusStageUtil : MonoBehaviour {

	float[] sizeArr = new float[4]{1.0f, 1.5f, 2.0f, 2.5f};

	#region #판돈
	BigNumbers.BigNumber slashGold;
	BigNumbers.BigNumber killGold;
	#endregion

	#region #HP

	BigNumbers.BigNumber hp;

	int[] hpArr = new int[4]{ 1, 3, 4, 5};

	#endregion
	
	#region #속도
	float[] speedArr = new float[4]{1.3f,1.1f,0.9f,0.8f};

	#endregion

	void Start ()
	{
		int day = Singleton<BonusStagePlayer>.GetInstance.GetToday();

		#region #판돈 구하기
		// The base grows 1.6 times per day from 5: on day 2 it is 8, so a kill pays 2.64 and a
		// slash 0.32.
		BigNumbers.BigNumber goldGrowth = 1.6f;
		BigNumbers.BigNumber goldGrowthToday = goldGrowth.Pow(day - 1);
		BigNumbers.BigNumber goldBaseExact = goldGrowthToday * 5;
		BigNumbers.BigNumber goldBase = goldBaseExact.ToIntString();

		killGold = goldBase * 0.33f;
		slashGold = goldBase * 0.04f;
		#endregion 

		#region #좀비 HP 구하기
		// Hp grows 1.4 times per day from a base of 5, then is cut to a tenth: 0.5 on day 1, 0.7
		// on day 2.
		BigNumbers.BigNumber hpGrowth = 1.4f;
		BigNumbers.BigNumber hpGrowthToday = hpGrowth.Pow(day - 1);
		BigNumbers.BigNumber hpBaseExact = hpGrowthToday * 5;
		BigNumbers.BigNumber hpBase = hpBaseExact.ToIntString();
		hp = hpBase * 0.1f;
		#endregion 
	}

	public BigNumbers.BigNumber GetHalfGold()
	{
		return slashGold;
	}

	public BigNumbers.BigNumber GetGold()
	{
		return killGold;
	}

	public BigNumbers.BigNumber GetHp(en_bonusZombieType zombieType)
	{
		return hp;
	}

	public float GetSpeed(en_bonusZombieType zombieType)
	{
		return 2.5f;
	}

	public float GetSize(en_bonusZombieType zombieType)
	{
		// Indexes by the enum's integer value, so only values 0 to 3 have a size.
		return sizeArr[(int)zombieType];
	}

	public Vector3 GetRandomPosition()
	{
		float x = Random.Range(-1.0f,1.0f);

		float z = Random.Range(3.0f,15.0f);

		return new Vector3(x, -0.3f, z);
	}

	public en_bonusZombieType GetBonusZombieType()
	{
		// Rolls 0 to 100: below 10 is xlarge (10%), below 30 large (20%), below 60 medium (30%),
		// the rest small (40%).
		float roll = Random.Range(0.0f,100.0f);

		en_bonusZombieType type;

		if(roll < 10.0f)
		{
			type = en_bonusZombieType.xlarge;
		}
		else if(roll < 30.0f)
		{
			type = en_bonusZombieType.large;
		}
		else if(roll < 60.0f)
		{
			type = en_bonusZombieType.medium;
		}
		else
		{
			type = en_bonusZombieType.small;
		}

		return type;
	}

	static string[] suffix = new string[]{
		"",  "K", "M", "B" , "T" ,"aa" , "bb", "cc" , "dd" , "ee" , "ff" , "gg" , "hh" , "ii" , "jj" , "kk" , "ll" , "mm" , "nn" , "oo" , "pp" , "qq" , "rr" , "ss" , "tt" , "uu" , "vv" , "ww" , "xx" , "yy" , "zz"};

	public Vector3 GetCitizenSpwanPosition()
	{
		float x = Random.Range(-0.8f, 0.8f);

		return new Vector3(x, 0.0f, 16.0f);
	}


	public float GetCitizenSpeed()
	{
		return 0.75f;
	}

	string numString;
	
	int numLength;
	int div;
	int rem;

	public string GetNumberFormat(BigNumbers.BigNumber num)
	{
		if (num <= 0) {
			return "0";
		}
		if (num < 1000) {
			return num.Round(2).ToFullString ();
		}

		numString = num.ToIntString();
		numLength = numString.Length;

		// 93 digits is the longest length whose suffix exists, ending at zz; longer numbers switch
		// to a form like 1.23E+93.
		if (numLength <= 93)
		{
			div  = numLength / 3;
			rem = numLength % 3;

			if(rem == 0)
			{
				div --;
				rem = 3;
			}
			// Leading group of one to three digits, a point, two more digits, then the suffix:
			// 1234567 has 7 digits, div 2, rem 1, giving 1.23M; 123456 has rem 0, so div 1, rem 3,
			// giving 123.45K.
			return numString.Substring(0, rem + 2).Insert(rem, ".") + suffix[div];
		}
		else
		{
			return numString.Substring(0, 3).Insert(1, ".") + "E+" + (numLength - 1).ToString();
		}
	}
}
