/*
 * Toggles an expandable sub-list under a gunner entry with tweens. The collider blocks clicks
 * while a tween runs, and afterward the nearest parent UITable is asked to reposition.
 */
using UnityEngine;
using System.Collections;

public class EnableUIControl : MonoBehaviour {

	#region Fields
	public UITweener			targetTweener;

	public GameObject 			availabelPoints;

	public UITweener			subList;

	public GunnerUpgrade		gunner;

	UITable[]					container;

	private BoxCollider			colider;

	private bool				isOpen = false;
	#endregion

	#region MonoBehaviour
	private void Awake() {
		colider = GetComponent<BoxCollider>();
		isOpen = false;
		container = GetComponentsInParent<UITable>();
	}

	private void OnEnable() {
		if(gunner.gunner_component == null) return;

		if(container.Length >= 1) {
			container[0].repositionNow = true;
		}
	}
	#endregion

	#region OnClick
	IEnumerator OnClick() {
		colider.enabled = false;
		// Closing reverses the sub-list first and the outer tween one frame later, then waits the
		// outer duration before hiding the sub-list. Opening is refused while gunner.level is 0,
		// though the table is still repositioned.
		if(isOpen) {
			subList.PlayReverse();
			availabelPoints.gameObject.SetActive(false);
			
			yield return null;
			
			targetTweener.PlayReverse();
			yield return new WaitForSeconds(targetTweener.duration);
			subList.gameObject.SetActive(false);
			isOpen = false;
		} else if(gunner.level > 0) {
			subList.transform.parent.gameObject.SetActive(true);
			
			targetTweener.PlayForward();
			availabelPoints.gameObject.SetActive(true);
			subList.gameObject.SetActive(true);
			subList.PlayForward();
			yield return new WaitForSeconds(subList.duration);
			isOpen = true;
		}

		if(container.Length >= 1) {
			container[0].repositionNow = true;
		}

		colider.enabled = true;
	}
	#endregion
}
