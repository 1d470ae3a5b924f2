/// <summary>The value indexes TutoController's tutoArr and the name keys the cleared flag: the two chains in order.</summary>
public enum en_tutoBoxType
{
	radio,
	slashGage,
	quickButton,
	dragSkillGroup,
	touchSkillGroup,
	gunnerUpgrade,
	zomieLibrary,
	zombieWare,
	bonusStage,
	scratchCard
}
