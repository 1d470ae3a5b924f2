// Stand-in for Unity's engine (UnityEngine): Screen, a portrait 720x1280 screen unless set.
namespace UnityEngine
{
public static class Screen
{
	public static int width { get; set; } = 720;
	public static int height { get; set; } = 1280;
}
}
