/// <summary>The five gunners; the value indexes listGunner, gunnerDNA, the save slots and BubbleKey's tables.</summary>
public enum en_gunners
{
	DoctorDan,
	LumberjackLarry,
	FamerPhil,
	CheerleaderChelsey,
	BabyBen
}
