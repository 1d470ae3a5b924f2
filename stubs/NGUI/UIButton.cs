// Stand-in for NGUI's UIButton: on a click (the OnClick message) runs its onClick delegates while
// enabled; isEnabled switches the collider and shows defaultColor or disabledColor on the widget.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	[SerializeField] Color mDefaultColor = Color.white;
	bool mColorRead;

	// The widget's own colour until it is set.
	public Color defaultColor
	{
		get { ReadColor(); return mDefaultColor; }
		set { mColorRead = true; mDefaultColor = value; UpdateColor(); }
	}

	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			ReadColor();
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
			UpdateColor();
		}
	}

	void ReadColor()
	{
		if (mColorRead) return;
		mColorRead = true;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) mDefaultColor = w.color;
	}

	void UpdateColor()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = isEnabled ? mDefaultColor : disabledColor;
	}

	protected void OnClick()
	{
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}
