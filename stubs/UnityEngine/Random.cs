// Stand-in for Unity's engine (UnityEngine): Random, backed by System.Random. The seed is fixed
// (or InitState's), so runs repeat.
using System;

namespace UnityEngine
{
public static class Random
{
	static System.Random rng = new System.Random(12345);

	public static void InitState(int seed) { rng = new System.Random(seed); }

	// [0, 1], both ends included as in Unity
	public static float value { get { return (float)(rng.Next(16777217) / 16777216.0); } }

	// max excluded; swapped bounds give (max, min]
	public static int Range(int min, int max)
	{
		if (min == max) return min;
		return min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
	}

	// both ends included
	public static float Range(float min, float max) { return min + (max - min) * value; }
}
}
