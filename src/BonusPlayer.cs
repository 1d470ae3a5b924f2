/*
 * Scores the bonus run: StackGradeNum adds points per hit, and JudgeRank compares the total with
 * the best possible score to pick a rank. SetTotalGold turns that ratio into gold, so it must run
 * after JudgeRank. The Earring accessory adds 10% gold and one extra scratch card.
 */
using UnityEngine;
using System;
using BigNumbers;
using Random = UnityEngine.Random;

public class BonusPlayer : Singleton<BonusPlayer> 
{
	public int[] totalGradeNumArr;
	public int totalComboNum;
	BigNumber earnGold;
	public int totalScroe;
	/// <summary>
	/// Points follow en_grade order, from Perfact 10 down to Miss 0, and a combo adds 2, so a combo
	/// Great scores 9.
	/// </summary>
	int[] scoreArr = { 10, 7, 5, 3, 0 };
	/// <summary>
	/// Cards follow en_rank order, from S 10 down to F 2.
	/// </summary>
	int[] scratchCardArr = { 10, 8, 6, 5, 4, 3, 2};
	int maxScore;
	public StaticSet.en_rank rank;
	float rankPercent;
	MiniGameManager _miniGameManager;

	void Awake() 
	{
		totalGradeNumArr = new int[5];
		totalComboNum = 0;
		earnGold = (BigNumber)0L;
		maxScore = 0;
		_miniGameManager = Singleton<MiniGameManager>.GetInstance;
	}
	public void StackGradeNum(StaticSet.en_grade grade, bool isCombo)
	{
		totalGradeNumArr[(int)grade]++;
		totalScroe += scoreArr[(int)grade] + (isCombo == true ? 2 : 0);
	}
	public void JudgeRank()
	{
		// The best case is one Perfact without combo, then combo Perfacts: 10 + 12 × 50 = 610 for
		// 51 zombies.
		maxScore = scoreArr[(int)StaticSet.en_grade.Perfact] + (scoreArr[(int)StaticSet.en_grade.Perfact] + 2) * (_miniGameManager.totalZombiecount - 1);
		rankPercent = 1f * totalScroe / maxScore;

		if(rankPercent > 0.91f){
			rank = StaticSet.en_rank.S;
		}
		else if(rankPercent > 0.81f){
			rank = StaticSet.en_rank.A;
		}
		else if(rankPercent > 0.71f){
			rank = StaticSet.en_rank.B;
		}
		else if(rankPercent > 0.61f){
			rank = StaticSet.en_rank.C;
		}
		else if(rankPercent > 0.51f){
			rank = StaticSet.en_rank.D;
		}
		else if(rankPercent > 0.41f){
			rank = StaticSet.en_rank.E;
		}
		else
		{
			rank = StaticSet.en_rank.F;
		}
	}

	public BigNumber GetTotalGold()
	{	
		if((_miniGameManager.datamanager.zwAccessorys & en_zwAccessorys.Earring) == en_zwAccessorys.Earring)
			return earnGold * 1.1f;
		
		return earnGold;
	}

	public int GetScratchCardNum()
	{
		if((_miniGameManager.datamanager.zwAccessorys & en_zwAccessorys.Earring) == en_zwAccessorys.Earring)
			return scratchCardArr[(int)rank] + 1;
		else
			return scratchCardArr[(int)rank];
	}

	public void SetTotalGold(int[] totlaGradeNumArr)
	{
		BigNumber maxNumber = (BigNumber)1.42;
		BigNumber unitLine = (10 * maxNumber.Pow(Singleton<MiniGameManager>.GetInstance.datamanager.day - 1)).ToIntString();
		// On day 1 unitLine is 10, so a rankPercent of 0.5 yields 100 + 450 = 550 gold.
		earnGold = (unitLine * 10 + unitLine * 90 * rankPercent).ToIntString();
	}
}
