/*
 * Plays a legacy Animation state by advancing it manually with the inherited deltaTime and writing
 * normalizedTime each frame. Play resets and starts a state. Once elapsed time reaches the state's
 * length, a looping state restarts, and any other state calls its completion handler once.
 */
using UnityEngine;

public class TimeScaleIndependentAnimation : TimeScaleIndependentUpdate
{
	public bool playOnStart;
	public string playOnStartStateName;

	private AnimationState currentState;
	private System.Action currentCompletionHandler;

	void Start()
	{
		if (playOnStart)
			Play(playOnStartStateName);
	}

	private float elapsedTime = 0;
	private bool playing = false;

	protected override void Update()
	{
		base.Update();
		if (playing)
		{
			elapsedTime += deltaTime;	
			// Example: a length of 2 s with 0.5 s elapsed gives normalizedTime 0.25.
			currentState.normalizedTime = elapsedTime / currentState.length;

			if (elapsedTime >= currentState.length)
			{
				playing = false;
				// Restarting through Play also resets elapsedTime and clears
				// currentCompletionHandler.
				if (currentState.wrapMode == WrapMode.Loop)
					Play(currentState.name);
				else
				{
					if (currentCompletionHandler != null)
						currentCompletionHandler();
				}
			}
		}
	}

	public void Play(string stateName, System.Action completionHandler = null)
	{
		elapsedTime = 0;
		currentState = this.GetComponent<Animation>()[stateName];
		currentState.normalizedTime = 0;
		currentState.enabled = true;
		currentState.weight = 1;
		currentCompletionHandler = completionHandler;
		playing = true;
	}
}
