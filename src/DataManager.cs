/*
 * Holds the player's persistent stage data. Awake loads it from GameDataManager and falls back to
 * defaults when Load returns nothing. Each Add or Use method changes one value and saves at once.
 * SaveDataSet copies only the gold, diamond, brain, DNA and scratch-card values back into the
 * loaded object as strings, so the other stageData fields keep what was loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BigNumbers;

public class DataManager : MonoBehaviour 
{
	[ReadOnly]
	public int day;
	[ReadOnly]
	public en_zwCloths zwCloths;
	[ReadOnly]
	public en_zwAccessorys zwAccessorys;
	[ReadOnly]
	public en_zwElectronics zwElectronics;
	[ReadOnly]
	public en_zwHousehold zwHousehold;
	[ReadOnly]
	public en_zwMedicines zwMedicines;
	[ReadOnly]
	public en_zwFoods zwFoods;
    [ReadOnly]
    public Dictionary<string, int> zwCount;
    [ReadOnly]
    public List<ZombieWareInfo> zwCandidate;
	[ReadOnly]
    public BigNumber gold;
	[ReadOnly]
    public BigNumber diamond;
	[ReadOnly]
    public BigNumber zombieBrain;
	[ReadOnly]
	public BigNumber[] gunnerDNA;
	[ReadOnly]
    public BigNumber normalScratchCard;
	[ReadOnly]
    public BigNumber premiumScratchCard;	

	AllData _loadObject;

	void Awake() 
	{ 
		LoadDataSet(); 
	}

	void LoadDataSet()
	{
		_loadObject = Singleton<GameDataManager>.GetInstance.Load();

		// With no save found, the game starts on day 1 with no items and zero of every currency.
		if(_loadObject == null)
		{
			day = 1;
			zwCloths = en_zwCloths.None;
			zwAccessorys = en_zwAccessorys.None;
			zwElectronics = en_zwElectronics.None;
			zwHousehold = en_zwHousehold.None;
			zwMedicines = en_zwMedicines.None;
			zwFoods = en_zwFoods.None;
			zwCount = new Dictionary<string, int>();
			gold = (BigNumber)0L;
			diamond = (BigNumber)0L;
			zombieBrain = (BigNumber)0L;
			// Five slots, one per gunner, in the order AddDNA uses.
			gunnerDNA = new BigNumber[5];
			for(int i = 0; i < gunnerDNA.Length; ++i)
				gunnerDNA[i] = (BigNumber)0L;
			normalScratchCard = (BigNumber)0L;
			premiumScratchCard = (BigNumber)0L;
		}
		else
		{
			day = _loadObject.stageData.day;
			zwCloths = _loadObject.stageData.zwCloths;
			zwAccessorys = _loadObject.stageData.zwAccessorys;
			zwElectronics = _loadObject.stageData.zwElectronics;
			zwHousehold = _loadObject.stageData.zwHousehold;
			zwMedicines = _loadObject.stageData.zwMedicines;
			zwFoods = _loadObject.stageData.zwFoods;
			zwCount = _loadObject.stageData.zwCount;
            zwCandidate = _loadObject.stageData.zwCandidate;
			// Stored values become BigNumber by cast, and the saved gunnerDNA must hold at least
			// five entries.
			gold = (BigNumber)_loadObject.stageData.gold;
			diamond = (BigNumber)_loadObject.stageData.diamond;
			zombieBrain = (BigNumber)_loadObject.stageData.zombieBrain;
			gunnerDNA = new BigNumber[5];
			for(int i = 0; i < gunnerDNA.Length; ++i)
				gunnerDNA[i] = (BigNumber)_loadObject.stageData.gunnerDNA[i];
			normalScratchCard = (BigNumber)_loadObject.stageData.normalScratchCard;
			premiumScratchCard = (BigNumber)_loadObject.stageData.premiumScratchCard;
		}
	}

	public void SaveDataSet()
	{
		
		_loadObject.stageData.gold = gold.ToString();
		_loadObject.stageData.diamond = diamond.ToString();
		_loadObject.stageData.zombieBrain = zombieBrain.ToString();
		// A fresh five-element array replaces the saved one, so the saved layout always holds five
		// DNA strings.
		_loadObject.stageData.gunnerDNA = new string[5];
		for(int i = 0; i < _loadObject.stageData.gunnerDNA.Length; i++){
			_loadObject.stageData.gunnerDNA[i] = gunnerDNA[i].ToString();
		}		
		_loadObject.stageData.normalScratchCard = normalScratchCard.ToString();
		_loadObject.stageData.premiumScratchCard = premiumScratchCard.ToString();
		Singleton<GameDataManager>.GetInstance.Save(_loadObject);
	}

	public void AddGold(BigNumber gold)
	{
		// Added gold passes through ToIntString before it is summed.
		this.gold += gold.ToIntString();
		
		SaveDataSet();
	}

	public void AddDiamond(BigNumber dia)
	{
		this.diamond += dia;
		SaveDataSet();
	}

	public void UseDiamond(BigNumber cost)
	{
		// The cost's full string must parse as an int; otherwise int.Parse throws, and nothing is
		// changed or saved.
		this.diamond -= int.Parse(cost.ToFullString());
		SaveDataSet();
	}

	public void AddDNA(en_slotCompensationItem slotItem, BigNumber itemCount)
	{
		// Only the five DNA items change state, mapping dan, larry, phil, chelsey and ben to slots
		// 0 to 4; other items fall through, but the data is still saved.
		switch(slotItem)
		{
		case en_slotCompensationItem.icon_coin :
			break;
		case en_slotCompensationItem.mana_potion :
			break;
		case en_slotCompensationItem.icon_sweep :
			break;
		case en_slotCompensationItem.icon_brain :
			break;
		case en_slotCompensationItem.icon_diamond :
			break;
		case en_slotCompensationItem.icon_scratchCard2 :
			break;
		case en_slotCompensationItem.dna_dan :
			this.gunnerDNA[0] += itemCount;
			break;
		case en_slotCompensationItem.dna_larry :
			this.gunnerDNA[1] += itemCount;
			break;
		case en_slotCompensationItem.dna_phil :
			this.gunnerDNA[2] += itemCount;
			break;
		case en_slotCompensationItem.dna_chelsey :
			this.gunnerDNA[3] += itemCount;
			break;
		case en_slotCompensationItem.dna_ben :
			this.gunnerDNA[4] += itemCount;
			break;
		default :
			break;
		}

		SaveDataSet();
	}

	public void AddScratchCard(BigNumber scratchCard)
	{		
		// Normal and premium cards have separate counters, and each is saved right away.
		this.normalScratchCard += scratchCard;
		SaveDataSet();
	}

	public void AddPremiumScratchCard(BigNumber scratchCard)
	{		
		this.premiumScratchCard += scratchCard;		
		SaveDataSet();
	}
}
