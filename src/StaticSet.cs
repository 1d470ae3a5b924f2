/*
 * Shared lane offsets and enums. The enum orders index keyPositionArr and BonusPlayer's score and
 * card arrays, and the status names double as animation clip names.
 */
using UnityEngine;

public static class StaticSet 
{
	public static float[] keyPositionArr = { -0.55f, -0.28f, 0f, 0.28f, 0.55f };

	public enum en_grade { Perfact, Great, Good, Bad, Miss }
	public enum en_buttonKey { key0, key1, key2, key3, key4 }
	public enum en_zombieStatus { walk, attack, underAttack, die }
	public enum en_gunnerStatus { idle, attack, reloadLoop, reload, groggy }
	public enum en_rank { S, A, B, C, D, E, F }
}
