/*
 * Shows one gunner's icon, sub-grade stars and stat rows, reading the gunner's data from the
 * Player singleton's list by its enum index. OnEnable caches the singletons, picks the gunner,
 * then refreshes the icon and the stats. Clicking the icon opens the gunner info dialog, and
 * closing that dialog refreshes the icon again.
 */
using UnityEngine;

public class CharacterInfoStats : MonoBehaviour {

	[SerializeField] public en_gunners gunner;
	[SerializeField] public en_wallet payType;
	[SerializeField] public StatsItem[] statsItem;
	[SerializeField] public UITable starTable;
	[SerializeField] public GameObject[] starList;
	[SerializeField] public UISprite gunner_icon;
	
	[ReadOnlyAttribute, SerializeField] public Gunner _gunnerCompo;

	private GameUtil _gameUtil;
	private Player _player;

	private System.Text.StringBuilder iconSpriteName;

	void OnEnable () {
		_gameUtil = Singleton<GameUtil>.GetInstance;
		_player = Singleton<Player>.GetInstance;
		
		_gunnerCompo = _player.listGunner[(int)gunner];
		
		SetGunner();
		UpdateStats();
	}
	
	public void SetGunner() {
		gunner_icon.GetComponent<BoxCollider>().enabled = true;
		if (iconSpriteName == null)
		{
			iconSpriteName = new System.Text.StringBuilder();
		}
		iconSpriteName.Length = 0;
		iconSpriteName.Append("icon_character");
		// Sprite name example: gunner index 0 with grade 1 gives icon_character1_2. A level of 0
		// or less appends _off and disables the icon's collider, so a locked gunner's icon cannot
		// be clicked.
		iconSpriteName.Append(((int)gunner + 1).ToString());
		iconSpriteName.Append("_");
		iconSpriteName.Append(((int)_gunnerCompo.grade + 1).ToString());
		if (_gunnerCompo.level <= 0)
		{
			iconSpriteName.Append("_off");
			gunner_icon.GetComponent<BoxCollider>().enabled = false;
		}

		gunner_icon.spriteName = iconSpriteName.ToString();
		SetStar(_gunnerCompo.grade_sub);
	}
	
	private void SetStar(int grade_sub) {
		for(int i = 0; i < starList.Length; ++i) {
			if(i < grade_sub) 
				starList[i].SetActive(true);
			else 
				starList[i].SetActive(false);
		}
		starTable.Reposition();
	}
	
	public void OnClickIcon() {
		Singleton<DialogManager>.GetInstance.dialog_gunnerInfo.SetGunner(gunner);
		Singleton<DialogManager>.GetInstance.EnableGunnerInfo();
		// Removing before adding keeps a single subscription per instance, so repeated clicks
		// don't stack handlers that each call SetGunner on close.
		Singleton<DialogManager>.GetInstance.gunnerInfoDisable -= OnDisableGunnerInfo;
		Singleton<DialogManager>.GetInstance.gunnerInfoDisable += OnDisableGunnerInfo;
	}

	void OnDisableGunnerInfo()
	{
		SetGunner();
	}
	
	private void UpdateStats() {
		for(int i = 0; i < statsItem.Length; ++i) {
			statsItem[i].UpdateInfo(_gunnerCompo);
		}

		SetGunner();
	}
}
