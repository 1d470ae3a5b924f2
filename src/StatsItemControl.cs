/*
 * Labels one stat row on enable. The enum name is both the localization key and the suffix of the
 * icon sprite name, so dps gives "icon_stats_dps". Every switch case is empty, so statsValue is
 * not written here.
 */
using UnityEngine;

public class StatsItemControl : MonoBehaviour
{
	public en_gunnerStats statsType;
	public UISprite statsIcon;
	public UILabel statsName;
	public UILabel statsValue;

	void OnEnable()
	{
		statsName.text = Localization.Get(statsType.ToString());
		statsIcon.spriteName = "icon_stats_" + statsType.ToString();
		switch(statsType)
		{
			case en_gunnerStats.dps:
				break;

			case en_gunnerStats.damage:
				break;

			case en_gunnerStats.gunGrowth:
				break;

			case en_gunnerStats.healthPoint:
				break;

			case en_gunnerStats.reloadTime:
				break;

			case en_gunnerStats.maxAmmo:
				break;

			case en_gunnerStats.shotInterval:
				break;

			case en_gunnerStats.accuracy:
				break;

			case en_gunnerStats.criticalDMG:
				break;
		}
	}
}
