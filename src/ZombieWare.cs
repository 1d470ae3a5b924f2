/*
 * Fills one zombie-ware category panel on enable. It sets the category title and color, then walks
 * the category's flag enum in value order. For each real item it picks the owned or greyed button
 * sprite, sets its level pips and shows any pending notification dot. Ownership comes from the
 * player's per-category flag byte and levels come from zwCount by item name; OnDisable hides every
 * notification dot again.
 */
using UnityEngine;
using System.Text;

public class ZombieWare : MonoBehaviour {

	#region Fields
	public en_zombieWareType	type;

	public UILabel				zwTypeLabel;

	public UISprite				zwTypeColorSprite;

	/// <summary>
	/// Indexed by (int)type, so it needs an entry for each category value that is used.
	/// </summary>
	public Color[]				zwTypeColor;

	public ZombieWareLevel[]	zombieWareLevelGroup;
	
	public UISprite[]			zombieWareButton;

	public UISprite[]			spriteNoti;

	private Player				_player;

	private StringBuilder		temp_spriteName;
	#endregion

	#region MonoBehaviour
	private void OnEnable () {
		// The builder is created again on each enable, before UpdateUI uses it.
		temp_spriteName = new StringBuilder();
		_player = Player.GetInstance;
		UpdateUI();
	}

	private void OnDisable() {
		// Dots shown by UpdateUI stay lit until this runs.
		for(int i=0;i<spriteNoti.Length;i++) {
			spriteNoti[i].gameObject.SetActive(false);
		}
	}
	#endregion

	#region MEthod
	/// <summary>
	/// All six cases share one scheme. The counter i counts only real items, so item k uses button
	/// k, level group k and sprite name zw_&lt;Category&gt;_&lt;k+1&gt;, with "_b" appended when
	/// the item is not owned.
	/// </summary>
	private void UpdateUI(){
		int i = 0;
		switch(type) {
		case en_zombieWareType.CLOTHS:
			zwTypeLabel.text = Localization.Get("zw_Clothes");
			zwTypeColorSprite.color = zwTypeColor[(int)type];
			foreach(en_zwCloths cloths in System.Enum.GetValues(typeof(en_zwCloths))){	
				// The notification check runs before None and All are skipped. A match on either
				// of those lights spriteNoti at the current count, because i has not moved for
				// them.
				if(_player.zwNotiList.Contains(cloths.ToString())) {
					spriteNoti[i].gameObject.SetActive(true);
				}
				
				if(cloths == en_zwCloths.None || cloths == en_zwCloths.All) continue;
				// An item is owned when every bit of its flag is set in the player's byte; a byte
				// of 0b0101 owns item 0b0100, since the AND returns 0b0100. Otherwise the sprite
				// gets "_b" and SetLevel(0) clears all pips.
				if(((byte)_player.zwCloths & (byte)cloths) == (byte)cloths) {
					temp_spriteName.Append("zw_Clothes_");
					temp_spriteName.Append(i+1);
					// The level is looked up in zwCount under the enum value's name.
					zombieWareLevelGroup[i].SetLevel(_player.zwCount[cloths.ToString()]);
				}
				else {
					temp_spriteName.Append("zw_Clothes_");
					temp_spriteName.Append(i+1);
					temp_spriteName.Append("_b");
					zombieWareLevelGroup[i].SetLevel(0);
				}

				// The builder is cleared after each item so the next name starts empty.
				zombieWareButton[i++].spriteName = temp_spriteName.ToString();
				temp_spriteName.Length = 0;
			}
			break;
		case en_zombieWareType.ACCESSORYS:
			// Same steps as clothes, using the zwAccessorys byte, en_zwAccessorys values and
			// zw_Accessorys_ sprites.
			zwTypeLabel.text = Localization.Get("zw_Accessorys");
			zwTypeColorSprite.color = zwTypeColor[(int)type];
			foreach(en_zwAccessorys accessorys in System.Enum.GetValues(typeof(en_zwAccessorys))){	

				if(_player.zwNotiList.Contains(accessorys.ToString())) {
					spriteNoti[i].gameObject.SetActive(true);
				}

				if(accessorys == en_zwAccessorys.None || accessorys == en_zwAccessorys.All) continue;
				if(((byte)_player.zwAccessorys & (byte)accessorys) == (byte)accessorys) {
					temp_spriteName.Append("zw_Accessorys_");
					temp_spriteName.Append(i+1);
					zombieWareLevelGroup[i].SetLevel(_player.zwCount[accessorys.ToString()]);
				}
				else {
					temp_spriteName.Append("zw_Accessorys_");
					temp_spriteName.Append(i+1);
					temp_spriteName.Append("_b");
					zombieWareLevelGroup[i].SetLevel(0);
				}

				zombieWareButton[i++].spriteName = temp_spriteName.ToString();
				temp_spriteName.Length = 0;
			}
			break;
		case en_zombieWareType.ELECTRONICS:
			// Same steps as clothes, using the zwElectronics byte, en_zwElectronics values and
			// zw_Electronics_ sprites.
			zwTypeLabel.text = Localization.Get("zw_Electronics");
			zwTypeColorSprite.color = zwTypeColor[(int)type];
			foreach(en_zwElectronics electronics in System.Enum.GetValues(typeof(en_zwElectronics))){	
				
				if(_player.zwNotiList.Contains(electronics.ToString())) {
					spriteNoti[i].gameObject.SetActive(true);
				}
				
				
				if(electronics == en_zwElectronics.None || electronics == en_zwElectronics.All) continue;
				if(((byte)_player.zwElectronics & (byte)electronics) == (byte)electronics) {
					temp_spriteName.Append("zw_Electronics_");
					temp_spriteName.Append(i+1);
					zombieWareLevelGroup[i].SetLevel(_player.zwCount[electronics.ToString()]);
				}
				else {
					temp_spriteName.Append("zw_Electronics_");
					temp_spriteName.Append(i+1);
					temp_spriteName.Append("_b");
					zombieWareLevelGroup[i].SetLevel(0);
				}
				zombieWareButton[i++].spriteName = temp_spriteName.ToString();
				temp_spriteName.Length = 0;
			}
			break;
		case en_zombieWareType.HOUSEHOLD:
			// Same steps as clothes, using the zwHousehold byte, en_zwHousehold values and
			// zw_Household_ sprites.
			zwTypeLabel.text = Localization.Get("zw_Household");
			zwTypeColorSprite.color = zwTypeColor[(int)type];
			foreach(en_zwHousehold Household in System.Enum.GetValues(typeof(en_zwHousehold))){	
				
				if(_player.zwNotiList.Contains(Household.ToString())) {
					spriteNoti[i].gameObject.SetActive(true);
				}
				
				if(Household == en_zwHousehold.None || Household == en_zwHousehold.All) continue;
				if(((byte)_player.zwHousehold & (byte)Household) == (byte)Household) {
					temp_spriteName.Append("zw_Household_");
					temp_spriteName.Append(i+1);
					zombieWareLevelGroup[i].SetLevel(_player.zwCount[Household.ToString()]);
				}
				else {
					temp_spriteName.Append("zw_Household_");
					temp_spriteName.Append(i+1);
					temp_spriteName.Append("_b");
					zombieWareLevelGroup[i].SetLevel(0);
				}

				zombieWareButton[i++].spriteName = temp_spriteName.ToString();
				temp_spriteName.Length = 0;
			}
			break;
		case en_zombieWareType.MEDICINES:
			// Same steps as clothes, using the zwMedicines byte, en_zwMedicines values and
			// zw_Medicines_ sprites.
			zwTypeLabel.text = Localization.Get("zw_Medicines");
			zwTypeColorSprite.color = zwTypeColor[(int)type];
			foreach(en_zwMedicines Medicines in System.Enum.GetValues(typeof(en_zwMedicines))){	
				
				if(_player.zwNotiList.Contains(Medicines.ToString())) {
					spriteNoti[i].gameObject.SetActive(true);
				}
				
				
				if(Medicines == en_zwMedicines.None || Medicines == en_zwMedicines.All) continue;
				if(((byte)_player.zwMedicines & (byte)Medicines) == (byte)Medicines) {
					temp_spriteName.Append("zw_Medicines_");
					temp_spriteName.Append(i+1);
					zombieWareLevelGroup[i].SetLevel(_player.zwCount[Medicines.ToString()]);
				}
				else {
					temp_spriteName.Append("zw_Medicines_");
					temp_spriteName.Append(i+1);
					temp_spriteName.Append("_b");
					zombieWareLevelGroup[i].SetLevel(0);
				}

				zombieWareButton[i++].spriteName = temp_spriteName.ToString();
				temp_spriteName.Length = 0;
			}
			break;
		case en_zombieWareType.FOODS:
			// Same steps as clothes, using the zwFoods byte, en_zwFoods values and zw_Foods_
			// sprites.
			zwTypeLabel.text = Localization.Get("zw_Foods");
			zwTypeColorSprite.color = zwTypeColor[(int)type];
			foreach(en_zwFoods Foods in System.Enum.GetValues(typeof(en_zwFoods))){	

				if(_player.zwNotiList.Contains(Foods.ToString())) {
					spriteNoti[i].gameObject.SetActive(true);
				}

				
				if(Foods == en_zwFoods.None || Foods == en_zwFoods.All) continue;
				if(((byte)_player.zwFoods & (byte)Foods) == (byte)Foods) {
					temp_spriteName.Append("zw_Foods_");
					temp_spriteName.Append(i+1);
					zombieWareLevelGroup[i].SetLevel(_player.zwCount[Foods.ToString()]);
				}
				else {
					temp_spriteName.Append("zw_Foods_");
					temp_spriteName.Append(i+1);
					temp_spriteName.Append("_b");
					zombieWareLevelGroup[i].SetLevel(0);
				}

				zombieWareButton[i++].spriteName = temp_spriteName.ToString();
				temp_spriteName.Length = 0;
			}
			break;
		}
	}
	#endregion
}

/// <summary>
/// A serializable pair of item name and category, so Unity can store it in inspector fields.
/// </summary>
[System.Serializable]
public struct ZombieWareInfo {
	public string name;
	public en_zombieWareType type;

	public ZombieWareInfo(string name, en_zombieWareType type){
		this.name = name;
		this.type = type;
	}
}
