/*
 * Shows one reward slot for a cleared day. SetPurchaseItem fills it with either a zombie-ware icon
 * or a diamond icon, plus the day label. Each enable plays a sound and replays the scale tween
 * from its start. OnDisable collapses the scale to zero, so the next enable pops in from nothing.
 * Clicking the slot resets TopUIController's countTime.
 */
using UnityEngine;

public class ClearDayItemController : MonoBehaviour
{
	public UIAtlas uiAtals;
	public UIAtlas wareAtals;

	public UISprite itemSprite;
	public UILabel dayLabel;
	public GameObject countLabel;
	private ZombieWareInfo _zwInfo;
	private Player _player;
	private TweenScale _scaleAnim;
		
	void Awake()
	{
		_player = Player.GetInstance;
		_scaleAnim = GetComponent<TweenScale>();
	}
	
	void OnEnable()
	{
		_player = Player.GetInstance;
		StartAnimation();
	}

	public void SetPurchaseItem(ZombieWareInfo zwInfo, int day)
	{
		itemSprite.atlas = wareAtals;
		_zwInfo = zwInfo;
		itemSprite.spriteName = IconChange(_zwInfo);
		dayLabel.text = day + Localization.Get("clearDayItem");
		countLabel.SetActive(false);
	}

	public void SetPurchaseItem(BigNumbers.BigNumber diamond, int day)
	{
		itemSprite.atlas = uiAtals;
		itemSprite.spriteName = "icon_diamond";
		dayLabel.text = day + Localization.Get("clearDayItem");
		countLabel.SetActive(true);
	}
	
	void StartAnimation()
	{
		Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_scratch_win);
		// This reads the sprite name left by SetPurchaseItem, so the slot must be filled before it
		// is enabled; otherwise the diamond check sees the previous icon.
		if (itemSprite.spriteName.Equals("icon_diamond") == true)
		{
			Singleton<DialogManager>.GetInstance.NotificationMessage("웨어를 모두 보유하고 있어 다이아로 지급");
		}
		
		_scaleAnim.ResetToBeginning();
		_scaleAnim.PlayForward();
	}
	
	/// <summary>
	/// Builds the sprite name from the ware's position in its category enum: Enum.Parse turns the
	/// name into a value and IndexOf finds it in Enum.GetValues order, so the third value of
	/// en_zwFoods gives "zw_Foods_2". A name that is not a member makes Enum.Parse throw, and an
	/// unmatched type yields an empty sprite name.
	/// </summary>
	string IconChange(ZombieWareInfo zwInfo)
	{
		int index = 0;
		
		switch (zwInfo.type)
		{
		case en_zombieWareType.CLOTHS:
			index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwCloths)), System.Enum.Parse(typeof(en_zwCloths), zwInfo.name));
			return "zw_Clothes_" + index;
		case en_zombieWareType.ACCESSORYS:
			index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwAccessorys)), System.Enum.Parse(typeof(en_zwAccessorys), zwInfo.name));
			return "zw_Accessorys_" + index;
		case en_zombieWareType.ELECTRONICS:
			index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwElectronics)), System.Enum.Parse(typeof(en_zwElectronics), zwInfo.name));
			return "zw_Electronics_" + index;
		case en_zombieWareType.HOUSEHOLD:
			index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwHousehold)), System.Enum.Parse(typeof(en_zwHousehold), zwInfo.name));
			return "zw_Household_" + index;
		case en_zombieWareType.MEDICINES:
			index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwMedicines)), System.Enum.Parse(typeof(en_zwMedicines), zwInfo.name));
			return "zw_Medicines_" + index;
		case en_zombieWareType.FOODS:
			index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwFoods)), System.Enum.Parse(typeof(en_zwFoods), zwInfo.name));
			return "zw_Foods_" + index;
		default:
			return string.Empty;
		}
	}

	void OnClick()
	{
		TopUIController.GetInstance.countTime = 0f;
	}

	void OnDisable()
	{
		transform.localScale = Vector3.zero;
	}
}
