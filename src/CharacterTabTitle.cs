/*
 * Shows the summed attack of unlocked gunners. Awake registers this object on the player and shows
 * zero. CalculationDPS then adds finalAttackPoint for each gunner above level 0 and writes the
 * formatted total.
 */
using UnityEngine;
using BigNumbers;

public class CharacterTabTitle : MonoBehaviour
{
	public UISprite titleIcon;
	public UILabel lb_titleName;
	public UILabel lb_allDamage;
	
	BigNumber allDamage;
	BigNumber allDPS;
	
	Player player;
	GameUtil util;
	
	void Awake()
	{
		player = Player.GetInstance;
		util = GameUtil.GetInstance;
		
		allDamage = 0;
		allDPS = 0;
		
		lb_allDamage.text = util.GetNumberFormat(allDamage.ToIntString());
		
		player.characterTabTitle = this;
	}
	
	void Start ()
	{
	
	}
	
	public void CalculationDPS()
	{
		allDamage = 0;
		allDPS = 0;
		
		for (int i = 0 ; i < player.listGunner.Count ; ++i)
		{
			if (player.listGunner[i].level > 0)
			{
				allDamage += (player.listGunner[i].finalAttackPoint);
			}
		}
		
		lb_allDamage.text = util.GetNumberFormat(allDamage);
	}
}
