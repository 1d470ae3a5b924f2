/*
 * Replaces UnityEngine.Debug for code in the global namespace, because a type declared there is
 * found before one imported by a using directive. Every logging and drawing method carries
 * Conditional("ENABLE_LOG"). Unless that symbol is defined where the call is compiled, the call
 * and its argument expressions are dropped entirely; the method bodies are empty as well. The two
 * properties are not conditional and forward to Unity.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class Debug
{
	public static bool isDebugBuild
	{
		get
		{
			return UnityEngine.Debug.isDebugBuild;
		}
	}

	public static bool developerConsoleVisible
	{
		get
		{
			return UnityEngine.Debug.developerConsoleVisible;
		}
		set
		{
			UnityEngine.Debug.developerConsoleVisible = value;
		}
	}

	/// <summary>
	/// The attribute checks the symbols of each calling file, so defining ENABLE_LOG only in this
	/// file does not keep the callers' calls.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void Log(object message)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogError(object message)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogException(Exception exception)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void Log(object message, UnityEngine.Object context)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogError(object message, UnityEngine.Object context)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogException(Exception exception, UnityEngine.Object context)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void Break()
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DebugBreak()
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void ClearDeveloperConsole()
	{
	}
}
