// Stand-in for Unity's engine (UnityEngine): Debug (the game's own global Debug class forwards to it).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public static class Debug
{
	public static bool isDebugBuild { get { return false; } }
	public static bool developerConsoleVisible { get; set; }
	public static void Log(object message) { Console.Error.WriteLine(message); }
}
}
