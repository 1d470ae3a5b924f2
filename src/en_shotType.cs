/// <summary>
/// Whether a shot is normal, misses, or lands a critical hit.
/// </summary>
public enum en_shotType
{
	nomalShot,
	missShot,
	cirticalShot
}
