/*
 * Holds fixed tables of speech-bubble key strings for each gunner and each zombie kind, and
 * returns one at random per call. The per-character arrays are grouped into two jagged tables. One
 * is indexed by the integer value of en_gunners and the other by the integer value of
 * en_zombieType. Each getter picks a uniformly random entry from the row that the enum selects.
 * All data is static and built when the class is first used, so callers need no setup.
 */
using System;
using UnityEngine;

/// <summary>
/// Each gunner array holds 39 keys numbered 0 through 38. The getters read Length at call time, so
/// adding or removing keys in any array changes its draw range without other edits.
/// </summary>
public class BubbleKey
{
	// 원형
	public static string[] bubbleDanArr = new string[] { "bubbleDan0", "bubbleDan1", "bubbleDan2", "bubbleDan3", "bubbleDan4", "bubbleDan5", "bubbleDan6",
	"bubbleDan7", "bubbleDan8", "bubbleDan9", "bubbleDan10", "bubbleDan11", "bubbleDan12", "bubbleDan13", "bubbleDan14", "bubbleDan15", "bubbleDan16", "bubbleDan17",
	"bubbleDan18", "bubbleDan19", "bubbleDan20", "bubbleDan21", "bubbleDan22", "bubbleDan23", "bubbleDan24", "bubbleDan25", "bubbleDan26", "bubbleDan27", "bubbleDan28",
	"bubbleDan29", "bubbleDan30", "bubbleDan31", "bubbleDan32", "bubbleDan33", "bubbleDan34", "bubbleDan35", "bubbleDan36", "bubbleDan37", "bubbleDan38"};
	public static string[] bubbleLarryArr = new string[] { "bubbleLarry0", "bubbleLarry1", "bubbleLarry2", "bubbleLarry3", "bubbleLarry4", "bubbleLarry5", "bubbleLarry6",
	"bubbleLarry7", "bubbleLarry8", "bubbleLarry9", "bubbleLarry10", "bubbleLarry11", "bubbleLarry12", "bubbleLarry13", "bubbleLarry14", "bubbleLarry15", "bubbleLarry16",
	"bubbleLarry17", "bubbleLarry18", "bubbleLarry19", "bubbleLarry20", "bubbleLarry21", "bubbleLarry22", "bubbleLarry23", "bubbleLarry24", "bubbleLarry25", "bubbleLarry26",
	"bubbleLarry27", "bubbleLarry28", "bubbleLarry29", "bubbleLarry30", "bubbleLarry31", "bubbleLarry32", "bubbleLarry33", "bubbleLarry34", "bubbleLarry35", "bubbleLarry36",
"bubbleLarry37", "bubbleLarry38"};
	public static string[] bubblePhilArr = new string[] { "bubblePhil0", "bubblePhil1", "bubblePhil2", "bubblePhil3", "bubblePhil4", "bubblePhil5", "bubblePhil6", "bubblePhil7",
	"bubblePhil8", "bubblePhil9", "bubblePhil10", "bubblePhil11", "bubblePhil12", "bubblePhil13", "bubblePhil14", "bubblePhil15", "bubblePhil16", "bubblePhil17", "bubblePhil18",
	"bubblePhil19", "bubblePhil20", "bubblePhil21", "bubblePhil22", "bubblePhil23", "bubblePhil24", "bubblePhil25", "bubblePhil26", "bubblePhil27", "bubblePhil28", "bubblePhil29",
	"bubblePhil30", "bubblePhil31", "bubblePhil32", "bubblePhil33", "bubblePhil34", "bubblePhil35", "bubblePhil36", "bubblePhil37", "bubblePhil38"};
	public static string[] bubbleChelseyArr = new string[] { "bubbleChelsey0", "bubbleChelsey1", "bubbleChelsey2", "bubbleChelsey3", "bubbleChelsey4", "bubbleChelsey5",
	"bubbleChelsey6", "bubbleChelsey7", "bubbleChelsey8", "bubbleChelsey9", "bubbleChelsey10", "bubbleChelsey11", "bubbleChelsey12", "bubbleChelsey13", "bubbleChelsey14",
	"bubbleChelsey15", "bubbleChelsey16",  "bubbleChelsey17", "bubbleChelsey18", "bubbleChelsey19", "bubbleChelsey20", "bubbleChelsey21", "bubbleChelsey22",
	"bubbleChelsey23", "bubbleChelsey24", "bubbleChelsey25", "bubbleChelsey26", "bubbleChelsey27", "bubbleChelsey28", "bubbleChelsey29", "bubbleChelsey30", "bubbleChelsey31",
	"bubbleChelsey32", "bubbleChelsey33", "bubbleChelsey34", "bubbleChelsey35", "bubbleChelsey36", "bubbleChelsey37", "bubbleChelsey38"};
	public static string[] bubbleBenArr = new string[] { "bubbleBen0", "bubbleBen1", "bubbleBen2", "bubbleBen3", "bubbleBen4", "bubbleBen5", "bubbleBen6", "bubbleBen7",
	"bubbleBen8", "bubbleBen9", "bubbleBen10", "bubbleBen11", "bubbleBen12", "bubbleBen13", "bubbleBen14", "bubbleBen15", "bubbleBen16", "bubbleBen17", "bubbleBen18",
	"bubbleBen19", "bubbleBen20", "bubbleBen21", "bubbleBen22", "bubbleBen23", "bubbleBen24", "bubbleBen25", "bubbleBen26", "bubbleBen27", "bubbleBen28", "bubbleBen29",
	"bubbleBen30", "bubbleBen31", "bubbleBen32", "bubbleBen33", "bubbleBen34", "bubbleBen35", "bubbleBen36", "bubbleBen37", "bubbleBen38"};
		// 좀비
	public static string[] bubbleBoyArr = new string[] { "bubbleBoy0", "bubbleBoy1", "bubbleBoy2", "bubbleBoy3", "bubbleBoy4", "bubbleBoy5", "bubbleBoy6", "bubbleBoy7", "bubbleBoy8",
	"bubbleBoy9", "bubbleBoy10", "bubbleBoy11", "bubbleBoy12", "bubbleBoy13", "bubbleBoy14"};
	/// <summary>
	/// This array and each other zombie array, like the boy array above, holds 15 keys numbered 0
	/// through 14.
	/// </summary>
	public static string[] bubbleGirlArr = new string[] { "bubbleGirl0", "bubbleGirl1", "bubbleGirl2", "bubbleGirl3", "bubbleGirl4", "bubbleGirl5", "bubbleGirl6", "bubbleGirl7",
	"bubbleGirl8", "bubbleGirl9", "bubbleGirl10", "bubbleGirl11", "bubbleGirl12", "bubbleGirl13", "bubbleGirl14"};
	public static string[] bubbleDogArr = new string[] { "bubbleDog0", "bubbleDog1", "bubbleDog2", "bubbleDog3", "bubbleDog4", "bubbleDog5", "bubbleDog6", "bubbleDog7", "bubbleDog8",
	"bubbleDog9", "bubbleDog10", "bubbleDog11", "bubbleDog12", "bubbleDog13", "bubbleDog14"};
	public static string[] bubbleDoctorArr = new string[] { "bubbleDoctor0", "bubbleDoctor1", "bubbleDoctor2", "bubbleDoctor3", "bubbleDoctor4", "bubbleDoctor5",
	"bubbleDoctor6", "bubbleDoctor7", "bubbleDoctor8", "bubbleDoctor9", "bubbleDoctor10", "bubbleDoctor11", "bubbleDoctor12", "bubbleDoctor13", "bubbleDoctor14"};
	public static string[] bubbleCrazyArr = new string[] { "bubbleCrazy0", "bubbleCrazy1", "bubbleCrazy2", "bubbleCrazy3", "bubbleCrazy4", "bubbleCrazy5", "bubbleCrazy6",
	"bubbleCrazy7", "bubbleCrazy8", "bubbleCrazy9", "bubbleCrazy10", "bubbleCrazy11", "bubbleCrazy12", "bubbleCrazy13", "bubbleCrazy14"};
	public static string[] bubbleHungryArr = new string[] { "bubbleHungry0", "bubbleHungry1", "bubbleHungry2", "bubbleHungry3", "bubbleHungry4", "bubbleHungry5",
	"bubbleHungry6", "bubbleHungry7", "bubbleHungry8", "bubbleHungry9", "bubbleHungry10", "bubbleHungry11", "bubbleHungry12", "bubbleHungry13", "bubbleHungry14"};
	public static string[] bubbleBoxerArr = new string[] { "bubbleBoxer0", "bubbleBoxer1", "bubbleBoxer2", "bubbleBoxer3", "bubbleBoxer4", "bubbleBoxer5",
	"bubbleBoxer6", "bubbleBoxer7", "bubbleBoxer8", "bubbleBoxer9", "bubbleBoxer10", "bubbleBoxer11", "bubbleBoxer12", "bubbleBoxer13", "bubbleBoxer14"};
	public static string[] bubbleGiantArr = new string[] { "bubbleGiant0", "bubbleGiant1", "bubbleGiant2", "bubbleGiant3", "bubbleGiant4", "bubbleGiant5", "bubbleGiant6",
	"bubbleGiant7", "bubbleGiant8", "bubbleGiant9", "bubbleGiant10", "bubbleGiant11", "bubbleGiant12", "bubbleGiant13", "bubbleGiant14"};
	public static string[] bubbleHunchBackArr = new string[] { "bubbleHunchBack0", "bubbleHunchBack1", "bubbleHunchBack2", "bubbleHunchBack3", "bubbleHunchBack4", "bubbleHunchBack5",
	"bubbleHunchBack6", "bubbleHunchBack7", "bubbleHunchBack8", "bubbleHunchBack9", "bubbleHunchBack10", "bubbleHunchBack11", "bubbleHunchBack12", "bubbleHunchBack13", "bubbleHunchBack14"};
	/// <summary>
	/// The declared size 5 must match the number of initializers or the code does not compile. Row
	/// order follows the en_gunners integer values, so row 0 (the Dan keys) serves the member whose
	/// value is 0.
	/// </summary>
	public static string[][] gunnerBubbleKeyArr = new string[5][] { bubbleDanArr, bubbleLarryArr, bubblePhilArr, bubbleChelseyArr, bubbleBenArr };
	/// <summary>
	/// Index 9 holds bubbleBoyArr again, so a zombie type whose integer value is 0 and one whose
	/// value is 9 draw from the same 15 keys.
	/// </summary>
	public static string[][] zombieBubbleKeyArr = new string[10][] { bubbleBoyArr, bubbleGirlArr, bubbleDogArr, bubbleDoctorArr, bubbleCrazyArr,
	bubbleHungryArr, bubbleBoxerArr, bubbleGiantArr, bubbleHunchBackArr, bubbleBoyArr};

	public static string GetGunnerBubbleKey(en_gunners type)
	{
		// An enum value whose integer is outside 0 to 4 throws IndexOutOfRangeException here,
		// before any random draw.
		int len = gunnerBubbleKeyArr[(int)type].Length;
		// Range with int arguments excludes the upper bound. With len 39, rand lies in 0 to 38, so
		// every key is reachable with chance 1/39 each.
		int rand = UnityEngine.Random.Range(0, len);
		return gunnerBubbleKeyArr[(int)type][rand];
	}

	public static string GetZombieBubbleKey(en_zombieType type)
	{
		// The row index is the enum's integer value; values outside 0 to 9 throw
		// IndexOutOfRangeException.
		int len = zombieBubbleKeyArr[(int)type].Length;
		// With 15 keys, rand lies in 0 to 14, giving each key a chance of 1/15.
		int rand = UnityEngine.Random.Range(0, len);
		return zombieBubbleKeyArr[(int)type][rand];
	}
}
