/*
 * Stat tab of a gunner's info screen. SetGunner picks the gunner, and UpdateGunnerInfo reads it
 * from Player, refreshes the stats panel and brain count, and shows the gun model for the gunner's
 * grade. Upgrades spend zombie brains. The reset flow is split between OnClickResetStats,
 * OnClickConfirm and OnClickCancel.
 */
using UnityEngine;

public class StatsLevelUpTab : MonoBehaviour
{
	public GunnerInfo gunnerInfo;

	public StatsUpgrade statsUpgrade;
	public StatsItem[] statsItem;
	
	public UISprite countBrainIcon;
	public UILabel countBrain;

	private en_gunners _gunner;
	private Gunner _gunnerComponent;

	public Transform GunnerGroup;

	public GameObject[] DanGunPrefabArr;
	public GameObject[] LarryGunPrefabArr;
	public GameObject[] PhilGunPrefabArr;
	public GameObject[] ChelseyGunPrefabArr;
	public GameObject[] BenGunPrefabArr;

	public GameObject levelUpEff;

	/// <summary>
	/// Diamonds that must be held before OnClickConfirm resets stats.
	/// </summary>
	readonly BigNumbers.BigNumber resetPrice = 50;

	public void SetGunner(en_gunners gunner)
	{
		_gunner = gunner;
	}

	public void UpdateGunnerInfo()
	{
		_gunnerComponent = Player.GetInstance.listGunner[(int)_gunner];
		statsUpgrade.UpdateInfo(_gunnerComponent);
		countBrain.text = "x" + GameUtil.GetInstance.GetNumberFormat(Player.GetInstance.zombieBrain);
		UpdateModel((int)_gunnerComponent.grade);
		levelUpEff.GetComponent<ParticleSystem>().Clear();
	}

	/// <summary>
	/// Compares the brain count against the gunner's current upgrade price. The effect is
	/// deactivated and reactivated before Play so a new burst begins. The panel is refreshed
	/// whether or not the upgrade happened.
	/// </summary>
	public void OnClickStatsAllUpgrade()
	{
		if(Player.GetInstance.zombieBrain >= _gunnerComponent.GetStatsUpgradePrice())
		{
			_gunnerComponent.GunnerStatsLevelUP();
			levelUpEff.SetActive(false);
			levelUpEff.SetActive(true);
			levelUpEff.GetComponent<ParticleSystem>().Play();
		}
		else
		{
			DialogManager.GetInstance.NotificationMessage(Localization.Get("notEnoughBrain"));
		}

		gunnerInfo.UpdateGunnerInfo();
	}

	public void OnClickResetStats()
	{
		DialogManager.GetInstance.EnableMyInfoStatsReset();
	}

	/// <summary>
	/// Closes the dialog first. Then, with at least 50 diamonds, it calls InitStats on every gunner
	/// in Player's list, not only the one shown.
	/// </summary>
	public void OnClickConfirm()
	{
		DialogManager.GetInstance.DisableMyInfoStatsReset();

		if(Player.GetInstance.diamond >= resetPrice)
		{
			for (int i = 0; i < Player.GetInstance.listGunner.Count; i++)
			{
				Player.GetInstance.listGunner[i].InitStats();
			}
			DialogManager.GetInstance.NotificationMessage(Localization.Get("successReset"));
		}
		else{
			DialogManager.GetInstance.NotificationMessage(Localization.Get("notEnoughDiamond"));
		}
		
		gunnerInfo.UpdateGunnerInfo();
	}

	public void OnClickCancel()
	{
		DialogManager.GetInstance.DisableMyInfoStatsReset();
	}

	void UpdateStatsUpgradePrice()
	{
		
	}

	/// <summary>
	/// Hides every child of GunnerGroup, then shows the gun model at index grade only while this
	/// tab is gunnerInfo's current tab. On any other tab nothing is shown and null comes back.
	/// </summary>
	GameObject UpdateModel(int grade)
	{
		DisableModel();
		
		if(gunnerInfo.currentTab.Equals(gameObject))
		{
			switch(_gunner)
			{
				case en_gunners.DoctorDan:
					DanGunPrefabArr[grade].SetActive(true);
					return DanGunPrefabArr[grade];
				
				case en_gunners.LumberjackLarry:
					LarryGunPrefabArr[grade].SetActive(true);
					return LarryGunPrefabArr[grade];
					
				case en_gunners.FamerPhil:
					PhilGunPrefabArr[grade].SetActive(true);
					return PhilGunPrefabArr[grade];

				case en_gunners.CheerleaderChelsey:
					ChelseyGunPrefabArr[grade].SetActive(true);
					return ChelseyGunPrefabArr[grade];

				case en_gunners.BabyBen:
					BenGunPrefabArr[grade].SetActive(true);
					return BenGunPrefabArr[grade];

				default :
					return DanGunPrefabArr[grade];
			}
		}

		return null;
	}

	
	private void DisableModel()
	{
		try
		{
			for(int i = 0; i < GunnerGroup.childCount; i++)
			{
				GunnerGroup.GetChild(i).gameObject.SetActive(false);
			}
		}
		catch(System.Exception)
		{
		}
	}

	void OnDisable()
	{
		try
		{
			DisableModel();
			levelUpEff.GetComponent<ParticleSystem>().Clear();
		}
		catch(System.Exception)
		{
		}
	}
}
