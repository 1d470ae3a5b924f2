// Stand-in for Unity's engine (UnityEngine): SystemInfo. The device id comes from the setting
// GAME_DEVICE_ID, else a fixed local id.
using System;

namespace UnityEngine
{
public static class SystemInfo
{
	public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "local-device-0000"; } }
	public static string deviceName { get { return "Local Device"; } }
}
}
