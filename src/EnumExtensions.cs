using System;

/// <summary>
/// Flag test for the collection enums: true when the two values share any bit, so None never
/// matches and All matches anything collected.
/// </summary>
public static class EnumExtensions
{
	public static bool IsFlagSet(this Enum value, Enum flag)
	{
		return (Convert.ToInt64(value) & Convert.ToInt64(flag)) != 0;
	}
}
