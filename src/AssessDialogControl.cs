/*
 * A dialog that scales in: each enable restarts the dialog tween and every star tween under
 * starParent from the beginning. The review button opens the store page through a market URI and,
 * like the close button, asks DialogManager to hide the dialog.
 */
using UnityEngine;

public class AssessDialogControl : MonoBehaviour {
	public Transform starParent;
	public TweenScale dialogTweener;

	void OnEnable()
	{
		dialogTweener.ResetToBeginning ();
		dialogTweener.PlayForward ();
		TweenScale[] tscaleChildren = starParent.GetComponentsInChildren<TweenScale> ();
		for (int i = 0; i < tscaleChildren.Length; i++) {
			tscaleChildren [i].ResetToBeginning ();
			tscaleChildren [i].PlayForward ();
		}
	}

	public void OnClickReview()
	{
		Application.OpenURL("market://details?id=com.example.games.zombie");
		Singleton<DialogManager>.GetInstance.DisableAssess();
	}

	public void OnClickClose()
	{
		Singleton<DialogManager>.GetInstance.DisableAssess();
	}
}
