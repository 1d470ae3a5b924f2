/*
 * Holds the gold earned in the bonus stage together with the loaded save data. Added gold is
 * scaled by a multiplier taken from the zombie watch accessory level. SaveBonusData writes the
 * summed gold and extra scratch cards back to the save.
 */
using UnityEngine;

using BigNumbers;
using static StaticSet;

public class BonusStagePlayer : Singleton<BonusStagePlayer> {

	BigNumber bonusGold;
	
	AllData _loadObject;
	float zombieWearAddGold = 0f;

	void Awake() 
	{
		bonusGold = 0;
		_loadObject = Singleton<GameDataManager>.GetInstance.Load();
		
		if(_loadObject.stageData.zwCount.ContainsKey(en_zwAccessorys.Watch.ToString()))
		{
			// 좀비 시계 보유
			int level = _loadObject.stageData.zwCount[en_zwAccessorys.Watch.ToString()];
			// For example, level 2 gives 1.5, so 100 gold added becomes 150.
			zombieWearAddGold = 1f + 0.25f * level; // 25% 골드량 추가
		}
		else
		{
			// 좀비 시계 미보유
			zombieWearAddGold = 1f;
		}
	}

	public void AddGold(BigNumber gold)
	{
		// The multiplier is applied at each addition, not once when the stage ends.
		bonusGold += gold * zombieWearAddGold;
	}
	
	public BigNumber GetGold()
	{
		return bonusGold;
	}
	
	public int GetToday()
	{
		return _loadObject.stageData.day;
	}
	
	public int GetFingerLevel()
	{
		return _loadObject.stageData.fingerlevel;
	}

	public void SaveBonusData()
	{
		BigNumber inGold = (BigNumber)_loadObject.stageData.gold;
		// Gold is stored as a string: it is parsed to BigNumber, summed and written back as an
		// integer string.
		_loadObject.stageData.gold = (inGold + bonusGold).ToIntString();

		BigNumber scratchCardbonus = (BigNumber)_loadObject.stageData.normalScratchCard; //스크래치 카드 수
		BigNumber bonusStageBonus = 3; //보너스
		// Scratch cards use the same string round trip, adding 3 per completed stage.
		_loadObject.stageData.normalScratchCard = (scratchCardbonus + bonusStageBonus).ToIntString();
		
		Singleton<GameDataManager>.GetInstance.Save(_loadObject);
	}
}
