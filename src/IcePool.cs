/*
 * Hands out ice visuals from a fixed array in turn and remembers which one each zombie got, so one
 * zombie's ice can be broken on its own or all ice broken at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class IcePool : Singleton<IcePool> {
    public IceBerg[] iceList;
    int iceBergIndex;
    /// <summary>
    /// Holds a size per zombieType, indexed by the type's integer value, so only values 0 to 8 fit.
    /// </summary>
    float[] sizeArr = new float[] { 1, 1.5f, 1.3f, 1.5f, 1.5f, 1.9f, 1.6f, 1.9f , 1.4f };

    Dictionary<Zombie, int> zombieIceDict;

    void Awake()
	{
		zombieIceDict = new Dictionary<Zombie, int>();
	}

    public void SetVisibleIce(Zombie zombie)
    {
        // Any exception, such as an unlisted zombieType or an empty iceList, is swallowed. The map
        // and index then stay unchanged, so the next zombie tries the same ice.
        try
        {
            iceList[iceBergIndex].ShowIceEff(zombie, sizeArr[(int)zombie.zombieType]);
	        
            if (zombieIceDict.ContainsKey(zombie))
            {
	            zombieIceDict[zombie] = iceBergIndex;
            }
            else
            {
	            zombieIceDict.Add(zombie, iceBergIndex);
            }
            // Wraps to 0 after the last entry: with 3 ice, the fourth zombie reuses the first ice,
            // which then follows that zombie.
            IncreaseIndex();
        }
        catch { }
    }
    private void IncreaseIndex()
    {
        iceBergIndex += 1;
        if (iceBergIndex >= iceList.Length)
            iceBergIndex = 0;
    }

    public void BreakAllIce()
    {
        for (int i = 0; i < iceList.Length; i++)
        {
            iceList[i].BreakIceEff();
        }
        zombieIceDict.Clear();
        SoundManager.GetInstance.PlaySFX(en_effectSound.iceBreak);
    }
	public void BreakIce(Zombie zombie)
	{
		// Unknown zombies are ignored, and the map entry stays until BreakAllIce; ice handed on
		// to another zombie since is left to it.
		if (zombieIceDict.ContainsKey(zombie) && iceList[zombieIceDict[zombie]].targetZombie == zombie.zombieTrans)
		{
			iceList[zombieIceDict[zombie]].BreakIceEff();
		}
	}
}
