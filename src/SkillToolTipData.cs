/*
 * Both lookups return string.Empty for any skill passed in.
 */
using UnityEngine;

public class SkillToolTipData
{
	public SkillToolTipData ()
	{

	}

	public string GetToolTipTitle (en_skill skill)
	{
		return string.Empty;
	}

	public string GetToolTipMessae (en_skill skill)
	{
		return string.Empty;
	}
}
