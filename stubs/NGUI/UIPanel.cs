// Stand-in for NGUI's UIPanel: the draw-order depth and the alpha of a group of widgets.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
	public float alpha = 1f;
}
