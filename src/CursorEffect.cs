/*
 * Blinks the attached sprite by flipping its enabled flag every 0.2 seconds, starting hidden on
 * each enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CursorEffect : MonoBehaviour
{
	private bool toggle;
	private WaitForSeconds delay;
	private UISprite sprite_cursor;

	void OnEnable()
	{
		toggle = false;
		delay = new WaitForSeconds(0.2f);
		sprite_cursor = GetComponent<UISprite>();
		StartCoroutine(BlinkCursor());
	}

	IEnumerator BlinkCursor()
	{
		while(true)
		{
			sprite_cursor.enabled = toggle;
			toggle = !toggle;
			yield return delay;
		}
	}
}
