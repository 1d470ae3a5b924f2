/*
 * Shows bullet, muzzle and hit particles at the target for 0.2 s, then returns the gunner to idle.
 */
using UnityEngine;
using System.Collections;

public class BonusGunnerChelsey : BonusGunner 
{
	public ParticleSystem bulletEffect;
	public ParticleSystem muzzleEffect;
	public ParticleSystem hitEffect;

	public override IEnumerator FireEffect(Vector3 targetPos)
	{
		hitEffect.transform.position = targetPos;
		// The lifetime scales with distance, so 15 units gives 0.15 s.
		bulletEffect.startLifetime = closeDistance * 0.01f;
		bulletEffect.gameObject.SetActive(true);
		muzzleEffect.gameObject.SetActive(true);
		hitEffect.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		bulletEffect.gameObject.SetActive(false);
		muzzleEffect.gameObject.SetActive(false);
		hitEffect.gameObject.SetActive(false);
		status = StaticSet.en_gunnerStatus.idle;
		AnimationGunner(status);
	}
}
