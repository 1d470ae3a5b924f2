/*
 * Pauses the game while the zombie-ware dialog is open and shows details for a clicked item, using
 * localization keys built on its sprite name. Closing restores normal speed, clears pending
 * notifications and turns off the top bar's new marker.
 */
using UnityEngine;

public class ZombieWareDialog : MonoBehaviour {

	#region Fields
	public UISprite sprite_icon;

	public UILabel itemName;

	public UILabel itemType;

	public UILabel itemDesc;

	public UILabel itemOption;
	#endregion

	#region OnclickEvent
	void OnEnable () {
		Time.timeScale = 0f;
	}

	public void OnClickItem(UISprite image) {
		SoundManager.GetInstance.PlaySFX(en_effectSound.bubble);

		sprite_icon.spriteName = image.spriteName;

		// Stripping "_b" gives greyed and owned items the same text; zw_Clothes_3_b reads
		// zw_Clothes_3_title, and the type key is the first two parts, zw_Clothes.
		string temp_spriteName = image.spriteName.Replace("_b",string.Empty);
		itemName.text = Localization.Get(temp_spriteName + "_title");
		itemOption.text = Localization.Get(temp_spriteName + "_option");
		
		string[] spriteNameParts = image.spriteName.Split('_');
		itemType.text = Localization.Get(spriteNameParts[0]+"_"+spriteNameParts[1]);
		
		itemDesc.text = Localization.Get(temp_spriteName + "_desc");

		image.transform.GetChild(0).gameObject.SetActive(false);
	}

	void OnDisable() {
		TopUIController.GetInstance.NewZombieware(false);
		Time.timeScale = ConfigGame.gameSpeed_normal;
		Player.GetInstance.zwNotiList.Clear();
	}
	#endregion
}
