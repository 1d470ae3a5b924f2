// Stand-in for NGUI's UITable: lays its active children out left to right, each taking its widget's
// size plus padding on every side, wrapping after `columns` cells (0 = one row) and going down;
// repositionNow does it on the next frame.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding;
	public bool hideInactive = true;
	public bool repositionNow;

	protected void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		for (int c = 0; c < transform.childCount; c++)
		{
			Transform t = transform.GetChild(c);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			UIWidget w = t.GetComponent<UIWidget>();
			float cw = (w != null ? w.width : 0f) + padding.x * 2f;
			float ch = (w != null ? w.height : 0f) + padding.y * 2f;
			t.localPosition = new Vector3(x + padding.x, -(y + padding.y), t.localPosition.z);
			x += cw;
			if (ch > rowHeight) rowHeight = ch;
			if (columns > 0 && ++col >= columns) { col = 0; x = 0f; y += rowHeight; rowHeight = 0f; }
		}
	}
}
