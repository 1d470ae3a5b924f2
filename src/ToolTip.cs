/*
 * Shows one shared label at the given local position with the given text and replays its fade-in
 * tween from the start; hiding only deactivates the label.
 */
using UnityEngine;

public class ToolTip : Singleton<ToolTip>
{
	public UILabel labelToolTip;

	public TweenAlpha tweenAlpha;
	public void ShowToolTip (Vector2 pos, string message)
	{
		this.labelToolTip.transform.localPosition = pos;
		this.labelToolTip.text = message;
		this.labelToolTip.gameObject.SetActive (true);
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayForward ();
	}

	public void Hidetooltip ()
	{
		this.labelToolTip.gameObject.SetActive (false);
	}
}
