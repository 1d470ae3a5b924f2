/*
 * Drives the gunner detail panel. Selecting a gunner stores it, passes it to the star and stats
 * level-up tabs, and refreshes the portrait, button icons, texts, stats and selection frame. While
 * enabled, a coroutine checks every frame whether any upgrade is affordable, toggles the
 * per-gunner "NEW" markers and the two tab markers, and tells TopUIController when no marker is
 * active. gunnerNEW, gunnerButton and selectFrame are indexed by the en_gunners value or by
 * position in _player.listGunner, so their order must match that list. Awake selects DoctorDan so
 * a gunner is always set before OnEnable reads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GunnerInfo : MonoBehaviour
{
    public StarLevelUpTab starLevelUpTab;
    public StatsLevelUpTab statsLevelUpTab;

    public GameObject starLevelUP_NEW;
    public GameObject statsLevelUP_NEW;
    /// <summary>
    /// Indexed in step with _player.listGunner, so it needs at least as many entries as that list.
    /// </summary>
    public GameObject[] gunnerNEW;

    public GameObject starUpTab;
    public UISprite starUpTabButton;

    public GameObject statsUpTab;
    public UISprite statsUpTabButton;

    /// <summary>
    /// Set by the two tab click handlers to whichever tab object is currently shown.
    /// </summary>
    public GameObject currentTab;

    public UISprite gunnerIcon;
    public UILabel lb_nickName;
    public UILabel lb_level;
    public UILabel lb_weapon;
    public UILabel lb_Desc;

    public UILabel val_dps;
    public UILabel val_damage;
    public UILabel val_gunGrowth;
    public UILabel val_health;
    public UILabel val_reload;
    public UILabel val_maxAmmo;
    public UILabel val_shotInterval;
    public UILabel val_accuracy;
    public UILabel val_criticalDMG;

    public UISprite[] gunnerButton;
    public UISprite[] masterFrame;
    public UISprite[] selectFrame;

    en_gunners _gunner;
    en_gunnersGrade _grade;
    Gunner _gunnerComponent;
    Player _player;
    GameUtil _gameUtil;
    /// <summary>
    /// One builder reused for all icon sprite names. It is created lazily by whichever icon method
    /// runs first.
    /// </summary>
    private StringBuilder iconSpriteName;

    void Awake()
    {
        _player = Singleton<Player>.GetInstance;
        _gameUtil = Singleton<GameUtil>.GetInstance;

        currentTab = starUpTab;
        // Calls both tabs' SetGunner, so starLevelUpTab and statsLevelUpTab must be assigned
        // before Awake runs.
        SetGunner(en_gunners.DoctorDan);
    }

    void OnEnable()
    {
        // Started on every enable. The loop yields once per frame and never ends by itself.
        StartCoroutine(NewCheck());
        UpdateGunnerInfo();
        UpdateUI();
    }

    IEnumerator NewCheck()
    {
        bool isNEW;
        while ( true ) {
            isNEW = false;
            for( int i = 0; i < _player.listGunner.Count; i++ ) {
                // At grade_sub 29, GUNNEREVOLUTIONPRICE is not indexed and only the stats upgrade
                // price is checked.
                if( _player.listGunner[i].grade_sub != 29 ) {
                    // The marker shows if the gunner's DNA covers the evolution price for its
                    // current sub-grade or the player's brains cover its stats upgrade.
                    if( _player.gunnerDNA[i] >= Gunner.GUNNEREVOLUTIONPRICE[_player.listGunner[i].grade_sub] || _player.zombieBrain >= _player.listGunner[i].GetStatsUpgradePrice() ) {
                        gunnerNEW[i].SetActive(true);
                        isNEW = true;
                    }
                    else {
                        gunnerNEW[i].SetActive(false);
                    }
                } else {
                    if (_player.zombieBrain >= _player.listGunner[i].GetStatsUpgradePrice()) {
                        gunnerNEW[i].SetActive(true);
                        isNEW = true;
                    }
                    else {
                        gunnerNEW[i].SetActive(false);
                    }
                }
            }

            // Repeats the same checks for the selected gunner only, split into the star tab marker
            // (DNA) and the stats tab marker (brains).
            if( _player.listGunner[(int)_gunner].grade_sub != 29 ) {
                if( _player.gunnerDNA[(int)_gunner] >= Gunner.GUNNEREVOLUTIONPRICE[_player.listGunner[(int)_gunner].grade_sub] ) {
                    starLevelUP_NEW.SetActive(true);
                } else {
                    starLevelUP_NEW.SetActive(false);
                }
            }
            else {
                starLevelUP_NEW.SetActive(false);
            }

            if( _player.zombieBrain >= _player.listGunner[(int)_gunner].GetStatsUpgradePrice() ) {
                statsLevelUP_NEW.SetActive(true);
            } else {
                statsLevelUP_NEW.SetActive(false);
            }

            // Only the "nothing new" case is reported here. The loop never sends true.
            if (!isNEW) {
                Singleton<TopUIController>.GetInstance.NewGunnerInfo(false);
            }
       
            yield return null;
        }
    }

    public void SetGunner(en_gunners gunner)
	{
        this._gunner = gunner;
        // The gunner list is indexed by the enum value, so en_gunners order must match listGunner
        // order.
        this._gunnerComponent = _player.listGunner[(int)_gunner];
        starLevelUpTab.SetGunner(gunner);
        statsLevelUpTab.SetGunner(gunner);
        UpdateGunnerInfo();

        UpdateUI();
	}

    public void UpdateGunnerInfo()
    {
        // Reads the gunner again so grade or level changes made by the tabs show up.
        this._gunnerComponent = _player.listGunner[(int)_gunner];
        this._grade = _gunnerComponent.grade;
        SetGunnerIcon();
		SetGunnerButtonIcon();
        SetText(_grade);
        starLevelUpTab.UpdateGunnerInfo();
        statsLevelUpTab.UpdateGunnerInfo();
    }

    public void UpdateUI()
    {
		for ( int i = 0; i < selectFrame.Length; i++ )
			selectFrame [i].gameObject.SetActive (false);
		// Every frame is hidden first so only the selected gunner's frame stays on.
		selectFrame [(int)_gunner].gameObject.SetActive (true);
    }

	public void SetGunnerIcon()
	{
        if (iconSpriteName == null)
        {
            iconSpriteName = new StringBuilder();
        }

        // Setting Length to 0 empties the shared builder before reuse.
        iconSpriteName.Length = 0;
        iconSpriteName.Append("icon_character");
        // Example: the third gunner at grade 0 gives "icon_character3_1". If its level is 0 or
        // below, "_off" is added, giving "icon_character3_1_off".
        iconSpriteName.Append((int)_gunner + 1);
        iconSpriteName.Append("_");
        iconSpriteName.Append((int)_grade + 1);
        if(_gunnerComponent.level <= 0) {
            iconSpriteName.Append("_off");
        }

		gunnerIcon.spriteName = iconSpriteName.ToString();
    }

    public void SetGunnerButtonIcon()
    {
        List<Gunner> listGunner = _player.listGunner;

        if (iconSpriteName == null) {
            iconSpriteName = new StringBuilder();
        }

        // Button icons never get the "_off" suffix. gunnerButton needs one entry per gunner in the
        // list.
        for ( int i = 0;  i < listGunner.Count; i++ )
        {
            iconSpriteName.Length = 0;
            iconSpriteName.Append("icon_character");
            iconSpriteName.Append(i + 1);
            iconSpriteName.Append("_");
            iconSpriteName.Append((int)listGunner[i].grade + 1);
            gunnerButton[i].spriteName = iconSpriteName.ToString();
        }      
    }

	public void SetText(en_gunnersGrade grade)
	{
		// Any other enum value leaves the previous name, weapon and description labels unchanged.
		switch ( _gunner ) {
			case en_gunners.DoctorDan:
                lb_nickName.text = Localization.Get ("doctordan");
                lb_weapon.text = Localization.Get("handgun");
                lb_Desc.text = Localization.Get("doctorDanDetail");
	      		break;
			case en_gunners.LumberjackLarry:
                lb_nickName.text = Localization.Get("lumberjack");
                lb_weapon.text = Localization.Get("machine");
                lb_Desc.text = Localization.Get("lumberjackLarryDetail");
				break;
			case en_gunners.FamerPhil:
                lb_nickName.text = Localization.Get("famerphil");
                lb_weapon.text = Localization.Get("shotgun");
                lb_Desc.text = Localization.Get("farmerFillDetail");
	      		break;
			case en_gunners.CheerleaderChelsey:
                lb_nickName.text = Localization.Get("cheerleader");
                lb_weapon.text = Localization.Get("sniper");
                lb_Desc.text = Localization.Get("cheerleaderChelseyDetail");
				break;
			case en_gunners.BabyBen:
                lb_nickName.text = Localization.Get("babyben");
                lb_weapon.text = Localization.Get("bazooka");
                lb_Desc.text = Localization.Get("babyBenDetail");
				break;
            default:
                break;
		}

        if (_gunnerComponent.level > 0) {
            lb_level.text = "Lv.[FDD403]" + _gunnerComponent.level.ToString() + "[-]";
        } else {
            lb_level.text = "[FDD403]LOCK[-]";
        }

        // DPS is the damage of one full magazine divided by the time to fire it plus reload time.
        // Attack 10, ammo 6, interval 0.5 and reload 3 give 60 / (3 + 3) = 10.
        val_dps.text = _gameUtil.GetNumberFormat(_gunnerComponent.finalAttackPoint * _gunnerComponent.maxAmmo 
                                                    / (_gunnerComponent.maxAmmo * _gunnerComponent.shotInterval + _gunnerComponent.reloadTime));
		// Shows base attack for the grade plus that grade's extra damage, with the remaining extra
		// attack in green brackets. Base 100, grade extra 20 and extraAttackPoint 50 give
		// "120(+30)".
		val_damage.text = _gameUtil.GetNumberFormat((BigNumbers.BigNumber)_gunnerComponent.gunnerBaseStats[(int)grade].base_attackpoint + _gunnerComponent.GetThisGradeExtraDamage())
                            + "[00FF01FF](+" + _gameUtil.GetNumberFormat(_gunnerComponent.extraAttackPoint - _gunnerComponent.GetThisGradeExtraDamage()) + ")[-]";
        val_gunGrowth.text = _gameUtil.GetNumberFormat(_gunnerComponent.GetThisGunGrowth());
        // These stats come straight from the grade's base table. UpdateGunnerInfo passes _grade as
        // the grade.
        val_reload.text = _gameUtil.GetNumberFormat(_gunnerComponent.gunnerBaseStats[(int)grade].base_reloadtime);
        val_maxAmmo.text = _gameUtil.GetNumberFormat(_gunnerComponent.gunnerBaseStats[(int)grade].base_maxammo);
        val_shotInterval.text = _gameUtil.GetNumberFormat(_gunnerComponent.gunnerBaseStats[(int)grade].base_shotinterval);
        val_accuracy.text = _gameUtil.GetNumberFormat(_gunnerComponent.gunnerBaseStats[(int)grade].base_accuracy);
        val_criticalDMG.text = _gameUtil.GetNumberFormat(_gunnerComponent.gunnerBaseStats[(int)grade].base_criticalDMG);
    }

    public void OnClickStarUpTab()
    {
        // The shown tab's button uses sprite btn7 and the hidden tab's button uses btn8.
        statsUpTabButton.spriteName = "btn8";
        statsUpTab.SetActive(false);

        starUpTabButton.spriteName = "btn7";
        starUpTab.SetActive(true);

        currentTab = starUpTab;

        UpdateGunnerInfo();
    }

    public void OnClickStatsUpTab()
    {
        statsUpTabButton.spriteName = "btn7";
        statsUpTab.SetActive(true);
        currentTab = statsUpTab;

        starUpTabButton.spriteName = "btn8";
        starUpTab.SetActive(false);

        UpdateGunnerInfo();
    }

	public void OnClickGunner(GameObject gunnerButton)
	{
        // Matched on the clicked button's GameObject name, so each button must be named exactly
        // like one of these cases.
        switch ( gunnerButton.name ) {
			case "DoctorDan":
				// Level 0 still passes, so a gunner shown as LOCK can be viewed. Only a negative
				// level shows the "firstGunner" message.
				if( _player.listGunner[0].level >= 0 )
					SetGunner(en_gunners.DoctorDan);
				else
					Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("firstGunner"));
				break;
			case "LumberjackLarry":
				if( _player.listGunner[1].level >= 0 )
					SetGunner(en_gunners.LumberjackLarry);
				else
					Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("firstGunner"));
				break;
			case "FamerPhil":
				if( _player.listGunner[2].level >= 0 )
					SetGunner(en_gunners.FamerPhil);
				else
					Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("firstGunner"));
				break;
			case "CheerleaderChelsey":
				if( _player.listGunner[3].level >= 0 )
					SetGunner(en_gunners.CheerleaderChelsey);
				else
					Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("firstGunner"));
				break;
			case "BabyBen":
				if( _player.listGunner[4].level >= 0 )
					SetGunner(en_gunners.BabyBen);
				else
					Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("firstGunner"));
				break;
            default:
                break;
        }	
	}
}
