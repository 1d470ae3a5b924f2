/// <summary>
/// Achievement counter identifiers, numbered consecutively from 0 to 12.
/// </summary>
public enum en_achievememtId
{
	killCount		= 0		,
	shotCount		= 1		,
	slashCount	= 2		,
	bossKillCount = 3,
	skillUpgradeCount = 4,
	skillUseCount	= 5,
	zombiewereCont = 6,
	feverCount = 7,
	noDamageDayCount = 8,
	bonusStage = 9,
	timeTravelCount	= 10,
	headshotCount = 11,
	ScratchCount = 12,	
}
