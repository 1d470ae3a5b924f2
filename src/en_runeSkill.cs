/// <summary>
/// Five skill stats: mana, mana recovery, two cooldowns and duration.
/// </summary>
public enum en_runeSkill
{
	maxMana,
	manaRecovery,
	dragSkillCool,
	touchSkillCool,
	skillDuration
}
