/*
 * A reward slot whose icon sprite is named after its item type. When granted, it adds its count of
 * that type through the mini-game data manager.
 */
using UnityEngine;

using BigNumbers;

public class BonusCompensationItem : CompensationItem 
{	
	public en_slotCompensationItem itemType;
	
	DataManager _dataManage;
	
	protected override void OnEnable()
	{
		base.OnEnable ();
		
		_dataManage = Singleton<MiniGameManager>.GetInstance.datamanager;
		
		sprite_itemIcon.spriteName = itemType.ToString();
	}
	
	public void GiveCompensationItem()
	{
		// This relies on OnEnable having fetched the data manager first.
		_dataManage.AddDNA(itemType, itemCount);
	}
}
