/*
 * Shows the upgrade row for the gunner picked by the gunner field from the player's list, priced
 * in gold. Level 0 shows the unlock price, and higher levels show a geometric level-up price. A
 * click levels the gunner, passes to the base class, and grants skill points for each multiple of
 * skillPointLevel crossed; if zwCount holds the Flash key, each point may be doubled. UpdateUI
 * refreshes the cost, title, icon, level and the current-to-next attack text.
 * CheckPossibleUpgrade, when run, polls once a second whether this gunner's DNA covers the next
 * grade's evolution cost.
 */
using UnityEngine;
using System.Collections;
using BigNumbers;
using System.Text;

public class GunnerUpgrade : UpgradeItemController
{
	public en_gunners	gunner;
	[HideInInspector]
	public Gunner gunner_component;
	
	public GameObject 	sp_background_gray;
	public GameObject 	sp_upgradeGunner;
	public GameObject	lb_GetSP;
	
	public UILabel 	lb_desc;
	public UILabel 	Lb_HPState;

	
	protected UITable	container;
	
	// 업데이트 속도 개선용으로 두는 변수
	private StringBuilder iconSpriteName;
	
	private BigNumber tempPriceDNA;
	
	private WaitForSeconds _checkDelay = new WaitForSeconds(1f);
	
    protected override void Awake()
    {   	
		base.Awake();
		
		payType = en_wallet.gold;
		
    	gunner_component = _player.listGunner[(int)gunner];
    	
    	level = gunner_component.level;
		baseCost = gunner_component.gunnerBaseStats[(int)gunner_component.grade].base_levelupcost;
		cost = gunner_component.gunnerBaseStats[(int)gunner_component.grade].unlockPrice;
        
        // Level-up cost is baseCost × 1.2^level; baseCost 100 at level 3 gives about 172.
        coefficient_gold = 1.2f;
        
		lb_button_cost.text = GameUtil.GetInstance.GetNumberFormat(cost);
		
		container = GetComponentInParent<UITable>();
    }
    
    protected override void OnEnable()
    {      
		// The level is re-read on enable because the gunner can level elsewhere, as
		// ResetGunnerUpgrade does.
		level = gunner_component.level;  
		
		UpdateCost ();
		lb_button_cost.text = GameUtil.GetInstance.GetNumberFormat(cost);
		  
		base.OnEnable();
		
		UpdateUI();
    }
    
    protected override void EnableButton(bool isEnable)
    {
    	base.EnableButton(isEnable);
    	
		// 다음 번 레벨업 할 때 스킬 포인트를 얻는지 체크
		if (level != 0 && level % skillPointLevel == skillPointLevel - 1)
		{
			lb_GetSP.SetActive(true);
			
			if (isEnable)
			{
				sp_button_sprite.spriteName = "btn6";
			}
		}
		else
		{
			lb_GetSP.SetActive(false);
		}
    }
    
    // 스킬 포인트 아이템 때문에 GunnerDetail에 업그레이드를 넣어줌
    public void ResetGunnerUpgrade()
    {
    	level = gunner_component.level;

		UpdateCost();
		lb_button_cost.text = GameUtil.GetInstance.GetNumberFormat(cost);

		UpdateUI();
    }
    
	public override void OnClickButtonEvent (int levelUp)
	{
		// 다음이 몇 레벨인지 체크
		int skillPoint = ((gunner_component.level % skillPointLevel) + levelUp) / skillPointLevel;
		
		if(_player.zwCount.ContainsKey(en_zwHousehold.Flash.ToString()))
		{
			int count = _player.zwCount[en_zwHousehold.Flash.ToString()];
			int rolledSkillPoint = 0;
			
			for(int i = 0; i < skillPoint; ++i)
			{
				// Each earned point is rolled separately and becomes 1 or 2.
				rolledSkillPoint += GetDoubleSkillPoint(count);
			}
			skillPoint = rolledSkillPoint;
		}
			
		gunner_component.GunnerLevelUP(levelUp);
		
		base.OnClickButtonEvent(levelUp);

		if (gunner_component.level != 0 && skillPoint > 0)
		{
			GameObject skillPointAnim = GameObject.Instantiate(Resources.Load("AnimationPrefab/SkillPoint") as GameObject);

			if (skillPoint > 1)
			{
				skillPointAnim.GetComponentInChildren<UILabel>().text = "x" + skillPoint;	
			}
			else
			{
				skillPointAnim.GetComponentInChildren<UILabel>().text = string.Empty;
			}
			// The effect is placed under the button title and then reparented. Unity keeps the
			// world position when parent is set, so it starts where the title sits.
			skillPointAnim.transform.parent = lb_button_title.gameObject.transform;
			skillPointAnim.transform.localPosition = Vector3.zero;
			skillPointAnim.transform.localScale = Vector3.one * 0.5f;

			skillPointAnim.transform.parent = GameObject.Find("SkillPointParents").transform;
			skillPointAnim.SetActive(true);

			_soundManager.PlaySFX(en_effectSound.getItem);
			
			Player.GetInstance.AddSkillPoint(skillPoint);
		}

		UpdateUI();
		
		TutorialManager.GetInstance.OnClickGunnerUpgrade();
	}
	
	private int GetDoubleSkillPoint(int count)
	{
		// 기본 확률
		int chance = 15;
		
		if(count != 0)
		{
			// 등급 별 늘어나는 확률
			int random = Random.Range(0, 100);
			
			chance += (count * 5);
			
			if(random < chance)
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}
		else
		{
			return 1;
		}
	}
	
	public void UpdateUI()
	{
		UpdateCost();
		
		lb_button_cost.text = GameUtil.GetInstance.GetNumberFormat(cost);

	    // level이 0일 경우 버튼에 해금/1마리, 아닐 경우 강화/1마리
	    if (level <= 0)
	    {
			lb_button_title.GetComponent<UILocalize>().key = "unlock";
			lb_button_title.text = Localization.Get("unlock");
			UpdateIcon();
			sp_background_gray.SetActive(true);
	    }
	    else
	    {
			lb_button_title.GetComponent<UILocalize>().key = "upgrade";
			lb_button_title.text = Localization.Get("upgrade");
			UpdateIcon();
			sp_background_gray.SetActive(false);
	    }
		
		if (level > 0)
		{
			lb_level.text = "Lv." + level;
		}
		else
		{
			lb_level.text = string.Empty;
		}
		
		UpdateStatsLabel(GameUtil.GetInstance.GetNumberFormat(gunner_component.finalAttackPoint), GameUtil.GetInstance.GetNumberFormat(gunner_component.nextAttackPoint));
	}
	
	private void UpdateCost()
    {
    	if (level == 0)
    	{
			payType = en_wallet.gold;
			cost = gunner_component.gunnerBaseStats[(int)gunner_component.grade].unlockPrice;
		}
		else
		{
			payType = en_wallet.gold;
			cost = (BigNumber) (baseCost * coefficient_gold.Pow (level)).ToIntString();
		}
	}
	
	public void UpdateIcon()
	{
		if (null == iconSpriteName)
		{
			iconSpriteName = new StringBuilder();
		}
		
		// The builder is cleared and reused. Gunner 0 at grade 1 yields "icon_character1_2", with
		// "_off" added while locked.
		iconSpriteName.Length = 0;
		iconSpriteName.Append("icon_character");
		iconSpriteName.Append((int)gunner + 1);
		iconSpriteName.Append("_");
		iconSpriteName.Append((int)gunner_component.grade + 1);
		
		if (level <= 0)
		{
			iconSpriteName.Append("_off");
		}
		
		sp_icon.spriteName = iconSpriteName.ToString();
	}
	
	public override void OnClickIconEvent ()
	{			
		
	}

	// 승급 가능한 거너일 시 표시
	IEnumerator CheckPossibleUpgrade()
    {
    	// 비용 체크
		tempPriceDNA = 0;

		while (true)
		{
			// Once the grade reaches GRADEMASTERLEVEL, the marker hides and polling ends, before
			// grade+1 is used as an index.
			if ((int) gunner_component.grade >= (int) _configGame.GRADEMASTERLEVEL)
			{
				sp_upgradeGunner.SetActive(false);
				break;
			}
			
			UpdateIcon();

			// 레벨이 1 이상일 때
			if (gunner_component.level > 0)
			{
				// 현재 거너 DNA 개수
				tempPriceDNA = _player.gunnerDNA[(int)gunner];

				// 다음 등급의 가격과 현재 DNA 개수 비교
				if (tempPriceDNA >= gunner_component.gunnerBaseStats[(int)(gunner_component.grade+1)].base_evolutioncost)
				{
					// 돈 충분
					if (sp_upgradeGunner.activeInHierarchy == false)
					{
						sp_upgradeGunner.SetActive(true);
					}
				}
				else
				{
					// 돈 부족
					if (sp_upgradeGunner.activeInHierarchy == true)
					{
						sp_upgradeGunner.SetActive(false);
					}
				}
			}
			else
			{
				if (sp_upgradeGunner.activeInHierarchy == true)
				{
					sp_upgradeGunner.SetActive(false);
				}
			}
			
			// The cached one-second wait is reused on every poll.
			yield return _checkDelay;
		}
	}

	protected override void UpdateStatsLabel(string current, string next)
	{
		// 레벨이 0이하일때는 next를 보여주는 방식
		if (null == strState)
		{
			strState = new StringBuilder();
		}
		
		strState.Length = 0;
		
		// At level 0 only the next value shows. Otherwise the text reads e.g. "120 ▶ 144", with
		// the next value in green.
		if (level <= 0)
		{
			strState.Append(next);
		}
		else
		{
			strState.Append(current);
		}

		// 레벨이 0이상일 때는 arrow표시
		if (level > 0)
		{
			strState.Append(" ▶ [00FF00]");
			strState.Append(next);
			strState.Append("[-]");
		}

		lb_state.text = strState.ToString();
	}
}
