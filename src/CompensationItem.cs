/*
 * Base reward slot whose every enable hides the item_get sprite and the highlight; OnEnable is
 * protected virtual so derived slots can extend this reset.
 */
using UnityEngine;

public class CompensationItem : MonoBehaviour
{
	public UISprite item_get;
	public UISprite sprite_itemIcon;
	public UILabel label_itemCount;
	public BigNumbers.BigNumber itemCount;
	public GameObject highLight;

	protected virtual void OnEnable()
	{
		item_get.gameObject.SetActive(false);
		highLight.SetActive(false);
	}
}
