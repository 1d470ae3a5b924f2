/// <summary>The names are localization keys and icon suffixes ("icon_stats_" + name).</summary>
public enum en_gunnerStats
{
	damage,
	gunGrowth,
	healthPoint,
	reloadTime,
	maxAmmo,
	shotInterval,
	accuracy,
	criticalDMG,
	dps
}
