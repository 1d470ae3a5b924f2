/// <summary>
/// The two skill kinds: dragged or touched.
/// </summary>
public enum en_skillType
{
	dragSkill,
	touchSkill
}
