/*
 * Tracks progress for each achievement in a dictionary keyed by en_achievememtId names. Each value
 * is a two-element BigNumber array holding the running count and the current phase, and it is
 * mirrored onto AchievementsItem rows. Gameplay calls AddCount, which accumulates the count, tests
 * the phase goal from AchievementsData and refreshes the row if the panel is open. Saved data
 * arrives as string pairs and is converted in SetLoadData_Achievements; ChangeBigToStingAchive
 * produces that string form. A completed achievement moves its row to the top of the grid and
 * switches the menu icon to its alert color and badge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BigNumbers;

public class AchievementsManager : Singleton<AchievementsManager> 
{
	public GameObject AchievePanel;
	public UIScrollView scrollVIew;
	public UIGrid _achTable;
	public UIButton achievIcon;
	/// <summary>
	/// Index 0 is the icon color when nothing is ready to claim; index 1 is the color once at least
	/// one achievement is complete.
	/// </summary>
	public Color[] iconColor;
	public UILabel lableScore;
	/// <summary>
	/// While true, OnClickCloseButton ignores clicks; OnDisable clears it again.
	/// </summary>
	public bool isGetDiaAnim;

	/// <summary>
	/// Indexed by (int)en_achievememtId, so the element order must match the enum order.
	/// </summary>
	public AchievementsItem[] achivementItemArr;
	/// <summary>
	/// Value[0] is the accumulated count and value[1] the current phase; the phase is stored as a
	/// BigNumber and read back through ToIntString and Convert.ToInt32.
	/// </summary>
	public Dictionary<string, BigNumber[]> achivementDict;

	public AchievementsData dataCompo;
	public SoundManager _sound;
	public StageController _stageCont;

	public GameObject effect;
	public AchievementsDiaEffectControl diaEffectParent;

	void Awake()
	{
		_sound = Singleton<SoundManager>.GetInstance;
		_stageCont = Singleton<StageController>.GetInstance;

		achivementDict = new Dictionary<string, BigNumber[]>();
		isGetDiaAnim = false;
		for(int i = 0;i<_achTable.transform.childCount;i++)
		{
			// One entry per grid child, keyed by the enum name of its index, starting at count 0
			// and phase 1.
			achivementDict.Add(((en_achievememtId)i).ToString(), new BigNumber[]{0, 1});
		}
	}

	public void DiaEffectStart(Transform item)
	{
		// Resets first so the effect replays from the start at the clicked item's position.
		diaEffectParent.ResetEffect();
		effect.transform.position = item.position;
		diaEffectParent.PlayEffect();
	}

	public void SetLoadData_Achievements()
	{
		AllData loadData = Singleton<GameManager>.GetInstance.loadObject;
		// Replaces the whole dictionary before the rows and the completion checks read it.
		achivementDict = ChangeStringToBigAchive(loadData.stageData.achivementDict);
		InitAchievementCounts();
		CheckCompleteAchieveAll();
	}

	public void ShowAchieveUI()
	{
		InitAchievementCounts();
		UpdateScoreLabel();
		CheckCompleteAchieveAll();
		UpdateAchievements();
	}

	public void HideAchieveUI()
	{
		CheckCompleteAchieveAll();
	}

	public void UpdateAchievements()
	{
		for(int i = 0; i<achivementItemArr.Length; i++)
		{
			achivementItemArr[i].UpdateUI();
		}
	}

	public void SetIconColor(bool hasClearAchieve)
	{
		// The notification sound plays only when the badge goes from hidden to shown, not on
		// repeat calls while it is already visible.
		if(hasClearAchieve && !achievIcon.transform.GetChild(0).gameObject.activeInHierarchy)
			_sound.PlaySFX(en_effectSound.se_noti);
		achievIcon.defaultColor = iconColor[hasClearAchieve? 1 : 0];
		achievIcon.transform.GetChild(0).gameObject.SetActive(hasClearAchieve);
	}

	public void UpdateScoreLabel()
	{
		// The score goes through a string and then Int32, so a total beyond Int32 range makes
		// Convert.ToInt32 throw.
		lableScore.text = string.Format("{0:n0}", Convert.ToInt32(GetTotalScore()));
	}

	public string GetTotalScore()
	{
		int singleScore = 10;
		BigNumber totalScore = 0;
		int currentPhase = 0;

		// Keys are rebuilt from indexes 0 to Count-1, so the dictionary must hold exactly the
		// first Count enum names.
		for(int i = 0; i<achivementDict.Count; i++)
		{
			// Phase starts at 1, so each phase above 1 is worth 10 points: phase 4 gives (4-1)*10
			// = 30, and phase 1 gives nothing.
			currentPhase = Convert.ToInt32(achivementDict[((en_achievememtId)i).ToString()][1].ToIntString());
			currentPhase--;
			if(currentPhase>=1)
				totalScore += (currentPhase * singleScore);
		}
		return totalScore.ToIntString();
	}


	public void CheckCompleteAchieveAll()
	{
		bool hasClearAchieve = false;
		for(int i = 0;i<_achTable.transform.childCount;i++)
		{
			BigNumber totalCount = achivementDict[((en_achievememtId)i).ToString()][0];
			int currentPhase = Convert.ToInt32(achivementDict[((en_achievememtId)i).ToString()][1].ToIntString());
			// CheckCompleteAchieve already moves completed rows and lights the icon; this loop
			// only ever turns the icon on and never back off.
			hasClearAchieve = CheckCompleteAchieve((en_achievememtId)i, totalCount, currentPhase);

			if(hasClearAchieve)
			{
				SetIconColor(true);
			}
		}

		// Lays the grid out again after completed rows were moved to the top by SetAsFirstSibling.
		_achTable.repositionNow = true;
	}

	public void AddCount(en_achievememtId achiveId, BigNumber count)
	{
		if(_stageCont.gameMode == en_mode.TraningMode)
		{
			// In training mode these ids do not accumulate; every other id still counts.
			if(
			achiveId == en_achievememtId.bossKillCount ||
			achiveId == en_achievememtId.shotCount ||
			achiveId == en_achievememtId.slashCount ||
			achiveId == en_achievememtId.skillUseCount ||
			achiveId == en_achievememtId.feverCount ||
			achiveId == en_achievememtId.noDamageDayCount ||
			achiveId == en_achievememtId.headshotCount
			)
			{
				return;
			}
		}

		BigNumber totalCount = achivementDict[achiveId.ToString()][0];
		int currentPhase = Convert.ToInt32(achivementDict[achiveId.ToString()][1].ToIntString());

		totalCount += count;
		// The phase is written back unchanged; only the count advances here.
		UpdateAchievDict(achiveId, totalCount, currentPhase);
		CheckCompleteAchieve(achiveId, totalCount, currentPhase);

		// Only a visible panel gets its row refreshed; ShowAchieveUI refreshes every row when it
		// opens.
		if(achivementItemArr != null && AchievePanel.activeInHierarchy)
		{
			InitAchieveItem(achiveId);
			achivementItemArr[(int)achiveId].UpdateUI();
		}
	}

	public void UpdateAchievDict(en_achievememtId achiveId, BigNumber totalCount, int currentPhase)
	{
		if(achivementDict != null)
		{
			achivementDict[achiveId.ToString()][0]  = totalCount;
			achivementDict[achiveId.ToString()][1] = currentPhase;
		}
	}

	public bool CheckCompleteAchieve(en_achievememtId achiveId, BigNumber totalCount, int currentPhase)
	{
		// Progress inside the current phase is the total minus everything needed for earlier
		// phases. For example, if earlier phases needed 100 in all and this phase needs 50, a
		// total of 160 leaves 60, which completes it.
		if(totalCount - dataCompo.GetBeforeMaxTotal(achiveId, currentPhase-1) >= dataCompo.GetCurrentMax(achiveId, currentPhase))
		{
			if(achivementItemArr != null)
			{
				achivementItemArr[(int)achiveId].transform.SetAsFirstSibling();
				achivementItemArr[(int)achiveId].SuccessUpdateUI();
			}

			SetIconColor(true);
			return true;
		}
		else
		{
			return false;
		}
	}

	void InitAchievementCounts()
	{
		for(int i = 0;i<achivementItemArr.Length;i++)
		{
			InitAchieveItem((en_achievememtId)i);
		}
	}

	public void InitAchieveItem(en_achievememtId achieveId)
	{
		BigNumber[] counts = achivementDict[achieveId.ToString()];
		int phase = Convert.ToInt32(counts[1].ToIntString());
		// The row receives the count, the phase, that phase's goal and the GetDia value for the
		// phase.
		achivementItemArr[(int)achieveId].InitCounts(counts[0], phase, dataCompo.GetCurrentMax(achieveId, phase), dataCompo.GetDia(phase));
	}

	public Dictionary<string, string[]> ChangeBigToStingAchive(Dictionary<string, BigNumber[]> _dict)
	{
		Dictionary<string, string[]> _stringDict = new Dictionary<string, string[]>();
		string key;
		// Walks enum indexes rather than the actual keys, so a key outside the first Count enum
		// names throws KeyNotFoundException.
		for(int i = 0; i < _dict.Count; i++)
		{
			key = ((en_achievememtId)i).ToString();
			_stringDict.Add(key,new string[]{_dict[key][0].ToString(), _dict[key][1].ToString()});
		}

		return _stringDict;
	}

	public Dictionary<string, BigNumber[]> ChangeStringToBigAchive(Dictionary<string, string[]> _dict)
	{
		Dictionary<string, BigNumber[]> _bigDict = new Dictionary<string, BigNumber[]>();
		string key;
		for(int i = 0; i<_dict.Count; i++)
		{
			key = ((en_achievememtId)i).ToString();
			// Each saved pair is cast back to BigNumber in the same order: count first, then
			// phase.
			_bigDict.Add(key,new BigNumber[]{(BigNumber)_dict[key][0], (BigNumber)_dict[key][1]});
		}

		return _bigDict;
	}

	public void OnClickGoogleAchievementsButton()
	{
		Singleton<GameServiceManager>.GetInstance.ShowAchievement();
	}

	public void OnClickCloseButton()
	{
		if(!isGetDiaAnim)
		{
			HideAchieveUI();
			Singleton<DialogManager>.GetInstance.DisableAchievemens();
		}
	}
	void OnDisable()
	{
		// Clears the flag so a panel disabled mid-animation can be closed the next time it opens.
		isGetDiaAnim = false;
	}
}
