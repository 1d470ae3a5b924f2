/*
 * Four arrow directions, numbered 0 to 3 in the order right, left, bottom, top.
 */
using UnityEngine;

public enum en_arrowDirection
{
	right	=0,
	left	=1,
	bottom	=2,
	top		=3	
}
