// Stand-in for NGUI's TweenRotation: tweens the object's localRotation between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor) { transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, factor)); }
}
