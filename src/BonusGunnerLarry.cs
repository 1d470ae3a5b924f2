/*
 * Shows bullet, muzzle and hit particles for 0.2 s with a bullet lifetime scaled by distance, then
 * returns to idle.
 */
using UnityEngine;
using System.Collections;

public class BonusGunnerLarry : BonusGunner 
{
	public ParticleSystem bulletEffect;
	public ParticleSystem muzzleEffect;
	public ParticleSystem hitEffect;

	public override IEnumerator FireEffect(Vector3 targetPos)
	{
		hitEffect.transform.position = targetPos;
		// With a factor of 0.1, a distance of 2 units gives 0.2 s.
		bulletEffect.startLifetime = closeDistance * 0.1f;
		bulletEffect.gameObject.SetActive(true);
		muzzleEffect.gameObject.SetActive(true);
		hitEffect.gameObject.SetActive(true);
		// Both emitters are set to one particle per second while they are shown.
		bulletEffect.emissionRate = 1f;
		muzzleEffect.emissionRate = 1f;
		yield return new WaitForSeconds(0.2f);
		bulletEffect.gameObject.SetActive(false);
		muzzleEffect.gameObject.SetActive(false);
		hitEffect.gameObject.SetActive(false);
		status = StaticSet.en_gunnerStatus.idle;
		AnimationGunner(status);
	}
}
