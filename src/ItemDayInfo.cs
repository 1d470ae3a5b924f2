/*
 * Day categories, plus a plain value struct that pairs a day's category with its day number,
 * sumDay, and boss and clear-icon flags.
 */
using UnityEngine;

public enum en_dayType
{
	clearDay		=0	,
	today			=1	,
	unClearday		=2	,
	highestDay		=3	,
	lockDay			=4	,
	blankDay		=5	,
	eventDay		=6	,
	wareDay			=7
	
}

public struct ItemDayInfo
{
	public en_dayType dayType;
	public int day;	
	public int sumDay;   
   public bool isBoss;   
   public bool isShowClearIcon;
}
