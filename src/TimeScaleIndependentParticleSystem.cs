/*
 * Advances ps each frame by the inherited deltaTime through Simulate, including child systems,
 * without restarting it.
 */
using UnityEngine;

public class TimeScaleIndependentParticleSystem : TimeScaleIndependentUpdate
{
	public ParticleSystem ps;
	
	protected override void Update()
	{
		base.Update();
		ps.Simulate(deltaTime, true, false);
	}
}
