// Stand-in for NGUI's UICamera: the touch state the game reads in its handlers (currentCamera,
// currentTouch, lastTouchPosition). NGUI reads the touches itself; here the host delivers them
// (stand-in only) through Press / Drag / Click, which send NGUI's messages by name to the touched
// object: OnPress(bool), OnDragStart(), OnDrag(Vector2), OnDragEnd(), OnClick(); a hidden object gets none.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;
		public bool dragStarted;
	}

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 lastTouchPosition;

	static readonly List<UICamera> live = new List<UICamera>();

	protected void OnEnable() { if (!live.Contains(this)) live.Add(this); }
	protected void OnDisable() { live.Remove(this); }

	// As NGUI's raycast, a touch reaches nothing where nothing is shown: no object, an inactive one,
	// or one inside a widget at alpha 0.
	static void Notify(GameObject target, string message, object arg)
	{
		if (target == null || !target.activeInHierarchy) return;
		for (Transform t = target.transform.parent; t != null; t = t.parent)
			if (t.GetComponent<UIWidget>()?.alpha == 0f) return;
		target.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	// The camera of the first enabled UICamera, else the main camera.
	static void Touch(GameObject target, Vector2 screenPos, Vector2 delta)
	{
		currentCamera = null;
		foreach (UICamera c in live)
		{
			if (c == null) continue;
			currentCamera = c.GetComponent<Camera>();
			if (currentCamera != null) break;
		}
		if (currentCamera == null) currentCamera = Camera.main;
		currentTouch.pos = screenPos;
		currentTouch.delta = delta;
		currentTouch.current = target;
		lastTouchPosition = screenPos;
	}

	// Finger down (OnPress(true)) or up (OnDragEnd() if a drag was started, then OnPress(false)).
	public static void Press(GameObject target, Vector2 screenPos, bool pressed)
	{
		Touch(target, screenPos, Vector2.zero);
		if (pressed)
		{
			currentTouch.pressed = target;
			currentTouch.dragStarted = false;
			currentTouch.totalDelta = Vector2.zero;
			Notify(target, "OnPress", true);
			return;
		}
		if (currentTouch.dragStarted)
		{
			currentTouch.dragStarted = false;
			Notify(target, "OnDragEnd", null);
		}
		Notify(target, "OnPress", false);
		currentTouch.pressed = null;
	}

	// The finger moved by delta pixels to screenPos: OnDragStart() on the first move, then OnDrag(delta).
	public static void Drag(GameObject target, Vector2 screenPos, Vector2 delta)
	{
		Touch(target, screenPos, delta);
		currentTouch.totalDelta = currentTouch.totalDelta + delta;
		if (!currentTouch.dragStarted)
		{
			currentTouch.dragStarted = true;
			Notify(target, "OnDragStart", null);
		}
		Notify(target, "OnDrag", delta);
	}

	// A tap: OnClick() (UIButton / UIEventTrigger run their onClick delegates from it).
	public static void Click(GameObject target)
	{
		Touch(target, lastTouchPosition, Vector2.zero);
		Notify(target, "OnClick", null);
	}
}
