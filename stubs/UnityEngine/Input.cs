// Stand-in for Unity's engine (UnityEngine): Input. The host sets the mouse with SetMouse and
// presses a key with SetKeyDown; the frame loop calls EndFrame after each frame's updates, which ends the Down edge.
namespace UnityEngine
{
public static class Input
{
	static readonly bool[] held = new bool[3], down = new bool[3];
	static readonly System.Collections.Generic.HashSet<KeyCode> keysDown = new System.Collections.Generic.HashSet<KeyCode>();

	public static Vector3 mousePosition { get; private set; }

	public static bool GetMouseButton(int button) { return held[button]; }
	public static bool GetMouseButtonDown(int button) { return down[button]; }
	public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

	// stand-in only: move the mouse and press or release a button
	public static void SetMouse(Vector3 position, bool pressed, int button = 0)
	{
		mousePosition = position;
		if (pressed && !held[button]) down[button] = true;
		held[button] = pressed;
	}

	// stand-in only: press a key in this frame (released at its end)
	public static void SetKeyDown(KeyCode key) { keysDown.Add(key); }

	// stand-in only: clear the edges of this frame
	public static void EndFrame()
	{
		for (int i = 0; i < 3; i++) down[i] = false;
		keysDown.Clear();
	}
}
}
