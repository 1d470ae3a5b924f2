/// <summary>
/// Kinds of scratch-card result; none, value 0, is the default.
/// </summary>
public enum en_scratchCardType
{
	none,
	gold,
	clearTicket,
	diamond,
	manapotion,
	scratchCard,
	zombieBrain,
	dna_dan,
	dna_larry,
	dna_phil,
	dna_chelsey,
	dna_ben,
	goldZombiePiece,
	zombieware
}
