// Stand-in for NGUI's Localization: no language file is loaded here, so Get returns the key itself,
// which is what NGUI returns for a key it has no text for. Setting the language re-applies the
// enabled UILocalize labels.
using UnityEngine;

public static class Localization
{
	static string mLanguage = "English";

	public static string language
	{
		get { return mLanguage; }
		set
		{
			mLanguage = value;
			foreach (UILocalize l in UILocalize.live.ToArray())
				if (l != null) l.Apply();
		}
	}

	public static string Get(string key) { return key; }
}
