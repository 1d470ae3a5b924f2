// Stand-in for Unity's engine (UnityEngine): Mathf, float maths with Unity's semantics.
using System;

namespace UnityEngine
{
public static class Mathf
{
	public const float PI = (float)Math.PI;
	public const float Infinity = float.PositiveInfinity;
	public const float Deg2Rad = PI * 2f / 360f;
	public const float Rad2Deg = 1f / Deg2Rad;

	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	public static float Exp(float p) { return (float)Math.Exp(p); }
	public static float Log(float f) { return (float)Math.Log(f); }
	public static float Log(float f, float p) { return (float)Math.Log(f, p); }
	// Math.Round rounds halves to even, as Unity's Mathf.Round does.
	public static float Round(float f) { return (float)Math.Round(f); }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static float Ceil(float f) { return (float)Math.Ceiling(f); }
	public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
	public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
}
}
