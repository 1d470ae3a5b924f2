using UnityEngine;

/// <summary>
/// Base for components that run on real time while Time.timeScale slows or stops the game.
/// Subclasses call base.Update() first and then read deltaTime, the real seconds since the last
/// frame; it is 0 while the game is paused (time scale 0) unless pauseWhenGameIsPaused is off.
/// </summary>
public class TimeScaleIndependentUpdate : MonoBehaviour
{
	public bool pauseWhenGameIsPaused = true;

	protected float deltaTime;

	private float lastRealtime = -1f;

	protected virtual void Update()
	{
		float now = Time.realtimeSinceStartup;
		// The first frame has no previous time, so it advances by nothing.
		deltaTime = lastRealtime < 0f ? 0f : now - lastRealtime;
		lastRealtime = now;

		if (pauseWhenGameIsPaused && Time.timeScale == 0f)
		{
			deltaTime = 0f;
		}
	}
}
