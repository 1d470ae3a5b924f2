/// <summary>
/// Four bonus zombie sizes, small to xlarge, numbered 0 to 3.
/// </summary>
public enum en_bonusZombieType
{
	small	=0		,
	medium	=1		,
	large	=2		,
	xlarge	=3
}
