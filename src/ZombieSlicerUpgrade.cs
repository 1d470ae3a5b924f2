/*
 * Upgrade row for the finger slicer, paid in gold at 50 × 1.2^level and mirroring finger.level. A
 * purchase levels the finger, awards a rune point for each runePointLevel boundary crossed, plays
 * a pickup animation and refreshes the labels. Awake sets the price fields, and OnEnable and
 * UpdateUI recompute them from the current level. The title shows the localized name plus the
 * signed-in Google user name.
 */
using UnityEngine;
using BigNumbers;

public class ZombieSlicerUpgrade : UpgradeItemController
{
	public Finger finger;
	
	public GameObject lb_GetSP;

    protected override void Awake()
    { 
		base.Awake();

		payType = en_wallet.gold;
		
		level = finger.level; 

        if (level > 0)
        {
            lb_level.text = "Lv." + level;
        }
        else
        {
            lb_level.text = string.Empty;
        }

		// Fixed base cost. For example, level 2 costs 50 × 1.44 = 72.
		baseCost = 50;
        
        coefficient_gold = 1.2f;

		// At level 0 this gives 50 × 1 = 50.
		cost = (BigNumber) (baseCost * coefficient_gold.Pow (level)).ToIntString();
        
		lb_button_cost.text = GameUtil.GetInstance.GetNumberFormat(cost);
    }
    
    protected override void OnEnable()
    {    
    	base.OnEnable();
    	
		// Re-read on each enable so that the labels follow finger.level.
		level = finger.level; 		
		
		if (level > 0)
        {
            lb_level.text = "Lv." + level;
        }
        else
        {
            lb_level.text = string.Empty;
        }
        
        UpdateCost();
        lb_button_cost.text = GameUtil.GetInstance.GetNumberFormat(cost);
        
		UpdateStatsLabel(GameUtil.GetInstance.GetNumberFormat(finger.currentAttackPoint), GameUtil.GetInstance.GetNumberFormat(finger.nextAttackPoint));
		
		AppendUserName();
    }
    
    protected override void Start()
    {
		UpdateStatsLabel(GameUtil.GetInstance.GetNumberFormat(finger.currentAttackPoint), GameUtil.GetInstance.GetNumberFormat(finger.nextAttackPoint));
		base.Start();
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
	    }
	    else
	    {
	    	// Only this branch writes the level label; at level 0 the label keeps what Awake or
	    	// OnEnable set.
	    	lb_level.text = "Lv." + level;
	        lb_button_title.GetComponent<UILocalize>().key = "upgrade";
			lb_button_title.text = Localization.Get("upgrade");
	    }
		
		UpdateStatsLabel(GameUtil.GetInstance.GetNumberFormat(finger.currentAttackPoint), GameUtil.GetInstance.GetNumberFormat(finger.nextAttackPoint));
	}
    
    protected override void EnableButton(bool isEnable)
    {
    	base.EnableButton(isEnable);
    	
		// 다음 번 레벨업 할 때 스킬 포인트를 얻는지 체크
		if (level != 0 && level % runePointLevel == runePointLevel - 1)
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

	public override void OnClickButtonEvent(int levelUp)
	{
		// 다음이 몇 레벨인지 체크
		int runePoint = ((finger.level % runePointLevel) + levelUp) / runePointLevel;
		
		// runePoint was computed from the level before this call. For example, with runePointLevel
		// 10 at level 18, a levelUp of 5 gives (8 + 5) / 10 = 1 point and a levelUp of 12 gives (8
		// + 12) / 10 = 2.
		finger.LevelUP(levelUp);
		
		base.OnClickButtonEvent(levelUp);
		
		if (finger.level != 0 && runePoint > 0)
		{
			GameObject runePointAnim = GameObject.Instantiate(Resources.Load("AnimationPrefab/RunePoint") as GameObject);

			if (runePoint > 1)
			{
				runePointAnim.GetComponentInChildren<UILabel>().text = "x" + runePoint;	
			}
			else
			{
				runePointAnim.GetComponentInChildren<UILabel>().text = string.Empty;
			}
			// Parented to the button title to take its position at half scale, then moved under
			// RunePointParents, which is looked up by name in the scene.
			runePointAnim.transform.parent = lb_button_title.gameObject.transform;
			runePointAnim.transform.localPosition = Vector3.zero;
			runePointAnim.transform.localScale = Vector3.one * 0.5f;

			runePointAnim.transform.parent = GameObject.Find("RunePointParents").transform;
			runePointAnim.SetActive(true);

			_soundManager.PlaySFX(en_effectSound.getItem);
			
			Player.GetInstance.AddRunePoint(runePoint);
		}
		
		UpdateUI();
	}
	
	private void UpdateCost()
    {
    	// Both branches compute the same gold price from baseCost and the current level.
    	if (level == 0)
    	{
			payType = en_wallet.gold;
			cost = (BigNumber) (baseCost * coefficient_gold.Pow (level)).ToIntString();
		}
		else
		{
        	payType = en_wallet.gold;
        	cost = (BigNumber) (baseCost * coefficient_gold.Pow (level)).ToIntString();
		}
	}
	
	public void AppendUserName()
	{
		// UILocalize is turned off so it won't overwrite the title combined with the signed-in
		// Google user name.
		lb_title.GetComponent<UILocalize>().enabled = false;
		lb_title.text = Localization.Get("zombieSlicer") + " " + GameServiceManager.GetInstance.GetGoogleUserName();
	}
}
