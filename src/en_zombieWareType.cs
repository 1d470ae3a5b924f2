/// <summary>The value indexes ZombieWare's zwTypeColor.</summary>
public enum en_zombieWareType
{
	CLOTHS,
	ACCESSORYS,
	ELECTRONICS,
	HOUSEHOLD,
	MEDICINES,
	FOODS
}
