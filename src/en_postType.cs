/// <summary>Parsed from the post's "postType" text, so the names are the server's.</summary>
public enum en_postType
{
	gold,
	dia,
	brain,
	sp,
	potion,
	sweep,
	scratchNormal,
	scratchPremium,
	dna_dan,
	dna_larry,
	dna_phil,
	dna_chelsey,
	dna_ben
}
