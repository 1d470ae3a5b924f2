using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BigNumbers;

/// <summary>
/// Shared helpers: the compact number text, layers, shuffling, path names and real-time waits.
/// </summary>
public class GameUtil : Singleton<GameUtil>
{
	/// <summary>
	/// One suffix per group of three digits, up to 93 digits.
	/// </summary>
	static string[] suffix = {"", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii", "jj", "kk", "ll", "mm", "nn", "oo", "pp", "qq", "rr", "ss", "tt",
								"uu", "vv", "ww", "xx", "yy", "zz"};

	/// <summary>
	/// Zero and below show "0", under 1000 keeps two decimals, then two decimals of the leading
	/// group plus its suffix: 12345 gives "12.34K", 1234567 gives "1.23M". Past 93 digits it is
	/// "d.ddE+n".
	/// </summary>
	public string GetNumberFormat(BigNumber num)
	{
		if (num <= 0)
		{
			return "0";
		}
		else if (num < 1000)
		{
			return num.Round(2).ToFullString();
		}
		string numString = num.ToIntString();
		int numLength = numString.Length;

		if (numLength <= suffix.Length * 3)
		{
			int div = numLength / 3;
			int rem = numLength % 3;
			if (rem == 0)
			{
				div--;
				rem = 3;
			}
			return numString.Substring(0, rem + 2).Insert(rem, ".") + suffix[div];
		}
		return numString.Substring(0, 3).Insert(1, ".") + "E+" + (numLength - 1);
	}

	/// <summary>
	/// Puts the object and all its children on the layer (en_layer's value is the layer number).
	/// </summary>
	public void SetLayerRecursively(GameObject obj, en_layer layer)
	{
		obj.layer = (int)layer;
		foreach (Transform child in obj.transform)
		{
			SetLayerRecursively(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Shuffles the list in place and returns it.
	/// </summary>
	public List<T> Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
		return list;
	}

	private int pathCount = 0;

	/// <summary>
	/// A new iTween path name on every call, so paths made at the same time do not share a name.
	/// </summary>
	public string GetPathName()
	{
		pathCount++;
		return "path" + pathCount;
	}

	/// <summary>
	/// The current time. There is no time server here, so it is the device clock.
	/// </summary>
	public static DateTime GetNetworkTime()
	{
		return DateTime.Now;
	}

	/// <summary>
	/// Waits until Time.realtimeSinceStartup reaches the given time, whatever the time scale.
	/// Callers pass Time.realtimeSinceStartup + seconds.
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float time)
	{
		while (Time.realtimeSinceStartup < time)
		{
			yield return null;
		}
	}
}
