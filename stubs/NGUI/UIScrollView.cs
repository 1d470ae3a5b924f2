// Stand-in for NGUI's UIScrollView: ResetPosition scrolls the view back to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPosition;

	protected void Awake() { mStartPosition = transform.localPosition; }

	public void ResetPosition() { transform.localPosition = mStartPosition; }
}
