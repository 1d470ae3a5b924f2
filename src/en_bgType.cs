/// <summary>
/// Eleven background types with explicit int values from 0 to 10.
/// </summary>
public enum en_bgType
{
	Cave		=0,	
	Lava		=1,
	Bridge		=2,
	Laboratory	=3,
	Hospital	=4,
	Metro		=5,
	Tomb		=6,
	Market		=7,
	Forest		=8,
	Office		=9,
	Gold		=10
}
