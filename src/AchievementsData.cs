/*
 * Computes achievement targets from two per-type tables indexed by the achievement enum's integer
 * value. The target for one phase is base times multiplier times phase, and the total for earlier
 * phases sums those targets. Both arrays need an entry for every enum value passed in.
 */
using UnityEngine;

public class AchievementsData : MonoBehaviour
{
    int[] baseArr = new int[] { 10, 50, 20, 10, 10, 5, 1, 15, 10, 1, 1, 40, 10 };
    float[] increseArr = new float[] { 4f, 2f, 2f, 2f, 1f, 1f, 1f, 2f, 1f, 1f, 1f, 2f, 2f };
    BigNumbers.BigNumber retVal = 0;
    BigNumbers.BigNumber retMaxVal = 0;

    public BigNumbers.BigNumber GetCurrentMax(en_achievememtId achieveType, int currentPhase) //비즈니스 로직
    {
        int phase = currentPhase;
        if (achieveType == en_achievememtId.zombiewereCont || achieveType == en_achievememtId.bonusStage)
            phase = 1;
        // Example for the enum value at index 0 in phase 3: 10 * 4f * 3 = 120. The two types
        // forced to phase 1 above keep a fixed target for every phase.
        retVal = (BigNumbers.BigNumber)(baseArr[(int)achieveType] * increseArr[(int)achieveType] * phase);
        return retVal.ToIntString();
    }

    public BigNumbers.BigNumber GetBeforeMaxTotal(en_achievememtId achieveType, int currentPhase)
    {
        retMaxVal = 0;
        // Adds the targets of phases currentPhase down to 1. For index 0 and phase 2 this is 80 +
        // 40 = 120. A phase of 0 or less skips the loop and returns 0.
        for (int i = currentPhase; i > 0; i--)
        {
            retMaxVal += GetCurrentMax(achieveType, i);
        }
        return retMaxVal.ToIntString();
    }

    public int GetDia(int currentPhase)
    {
        return 1;
    }
}
