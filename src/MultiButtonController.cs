/*
 * Hides its own GameObject two real-time seconds after enabling. UpdateCoroutine restarts that
 * timer, and disabling stops any pending one.
 */
using UnityEngine;
using System.Collections;

public class MultiButtonController : MonoBehaviour {
	void OnEnable () {
		StartCoroutine("DisableObj");
	}
	
	IEnumerator DisableObj(){
		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 2));
		gameObject.SetActive(false);
	}

	public void UpdateCoroutine(){
		StopAllCoroutines();
		StartCoroutine("DisableObj");
	}

	void OnDisable(){
		try {
			StopAllCoroutines();
			gameObject.SetActive(false);
		} catch(System.Exception) {

		}
	}
}
