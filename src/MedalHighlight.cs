/*
 * Replays the sprite animation every 5 seconds while enabled, reusing one cached WaitForSeconds,
 * which counts scaled time.
 */
using UnityEngine;
using System.Collections;

public class MedalHighlight : MonoBehaviour {

	public UISpriteAnimation anim;
	private WaitForSeconds delay = new WaitForSeconds(5f);

	private void OnEnable () {
		StartCoroutine( Highlight() );	
	}

	private IEnumerator Highlight() {
		while(true) {
			anim.Play();
			yield return delay;
		}
	}
}
