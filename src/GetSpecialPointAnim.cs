/*
 * Plays a fly-to-inventory effect each time the object is enabled. It moves to world origin while
 * doubling in scale over one second, then heads toward the object named Button_inven while
 * shrinking to half scale, and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class GetSpecialPointAnim : MonoBehaviour {

	GameObject destinationObj;

	void OnEnable()
	{
		destinationObj = GameObject.Find("Button_inven");

		StartCoroutine(AddSpecialPointAnimation());
	}

	IEnumerator AddSpecialPointAnimation()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", Vector3.zero, "time", 1f, "ignoretimescale", true));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 2f, "time", 1f, "ignoretimescale", true));

		// iTween ignores timescale and the waits use real seconds, so the effect runs at full
		// speed under a slowed timeScale.
		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1f));

		iTween.MoveTo(gameObject, iTween.Hash("position", destinationObj.transform.position, "time", 1f, "ignoretimescale", true));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 0.5f, "time", 1f, "ignoretimescale", true));

		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 0.5f));

		// Destruction comes 0.5 s into the one-second return move, so the object disappears before
		// reaching the button.
		Destroy(gameObject);
	}
}
