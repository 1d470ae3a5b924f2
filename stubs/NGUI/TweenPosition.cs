// Stand-in for NGUI's TweenPosition: tweens the object's localPosition (position when worldSpace).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	protected override void Apply(float factor)
	{
		Vector3 v = Vector3.LerpUnclamped(from, to, factor);
		if (worldSpace) transform.position = v;
		else transform.localPosition = v;
	}
}
