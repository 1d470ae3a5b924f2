// Stand-in for NGUI's UILocalize: when enabled (and when the language changes) sets its UILabel's
// text to Localization.Get(key).
using System.Collections.Generic;
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	internal static readonly List<UILocalize> live = new List<UILocalize>();

	protected void OnEnable()
	{
		if (!live.Contains(this)) live.Add(this);
		Apply();
	}

	protected void OnDisable() { live.Remove(this); }

	internal void Apply()
	{
		if (string.IsNullOrEmpty(key)) return;
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = Localization.Get(key);
	}
}
