// Stand-in for Unity's engine (UnityEngine): Time. It advances only with Engine.Step, by a fixed real
// step per frame, never with the wall clock, so runs repeat exactly.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public static class Time
{
	public static float time { get; private set; }
	public static float deltaTime { get; private set; }
	public static float unscaledTime { get; private set; }
	public static float unscaledDeltaTime { get; private set; }
	public static float realtimeSinceStartup { get { return unscaledTime; } }
	public static int frameCount { get; private set; }
	public static float timeScale { get; set; } = 1f;

	internal static void Advance(float real)
	{
		frameCount++;
		unscaledDeltaTime = real;
		unscaledTime += real;
		deltaTime = real * timeScale;
		time += deltaTime;
	}

	internal static void Restart() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f; }
}
}
