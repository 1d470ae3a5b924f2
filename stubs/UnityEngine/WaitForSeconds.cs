// Stand-in for Unity's engine (UnityEngine): WaitForSeconds, a coroutine wait in scaled time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public sealed class WaitForSeconds
{
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
}
