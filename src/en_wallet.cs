/// <summary>gunnerDNA holds the dna values in this order (dan, larry, phil, chelsey, ben).</summary>
public enum en_wallet
{
	gold,
	dia,
	zombieBrain,
	skillPoint,
	runePoint,
	dna_dan,
	dna_larry,
	dna_phil,
	dna_chelsey,
	dna_ben
}
