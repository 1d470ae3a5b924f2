// Stand-in for NGUI's UITweener, the base of the Tween* components: while enabled it advances each
// frame (in unscaled time when ignoreTimeScale) after its delay, sets its value on the object and,
// when a Once tween reaches its end, disables itself and runs onFinished. Loop restarts,
// PingPong turns around. Easing is linear.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	bool mForward = true;
	bool mStarted;
	float mDelayLeft;

	public float tweenFactor { get { return mFactor; } }

	// Sets the tweened value for the factor 0 (from) .. 1 (to). Not abstract (NGUI's is), so that a
	// scene can hold a plain UITweener where a field names that type.
	protected virtual void Apply(float factor) { }

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
		}
		float step = duration > 0f ? dt / duration : 1f;
		mFactor += mForward ? step : -step;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mForward = false; }
			else if (mFactor < 0f) { mFactor = -mFactor; mForward = true; }
		}
		else if (mForward ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = mForward ? 1f : 0f;
			Apply(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		Apply(mFactor);
	}

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	// Back to the start of the current direction (the from value when playing forward), delay included.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Apply(mFactor);
	}

	public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

	public void RemoveOnFinished(EventDelegate del) { EventDelegate.Remove(onFinished, del); }

	public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }

	// The T on the object (added if missing), set to play once forward from the start over duration.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.style = Style.Once;
		comp.duration = duration;
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mForward = true;
		comp.enabled = true;
		return comp;
	}
}
