/// <summary>One weapon per gunner, in en_gunners order.</summary>
public enum en_weaponType
{
	Handgun,
	Machinegun,
	Shotgun,
	Sniperrifle,
	Bazooka
}
