// Stand-in for NGUI's UIRoot: the UI's virtual screen height and the pixel-to-UI-unit factor.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }

	// UI units per screen pixel.
	public float pixelSizeAdjustment { get { return activeHeight / (float)Screen.height; } }
}
