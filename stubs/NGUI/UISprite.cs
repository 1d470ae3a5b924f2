// Stand-in for NGUI's UISprite: a widget that shows a named sprite of an atlas, filled by fillAmount.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
	public float fillAmount = 1f;
}
