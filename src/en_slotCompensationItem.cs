/// <summary>The names are sprite names.</summary>
public enum en_slotCompensationItem
{
	icon_coin,
	mana_potion,
	icon_sweep,
	icon_brain,
	icon_diamond,
	icon_scratchCard2,
	dna_dan,
	dna_larry,
	dna_phil,
	dna_chelsey,
	dna_ben
}
