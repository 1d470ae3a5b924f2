/*
 * Alternates shots between the left and right bullet particles and shows the hit effect for 0.2 s
 * before going idle.
 */
using UnityEngine;
using System.Collections;

public class BonusGunnerDan : BonusGunner 
{
	public ParticleSystem bulletEffectLeft;
	public ParticleSystem bulletEffectRight;
	public ParticleSystem hitEffect;
	bool isLeftShot;

	public override IEnumerator FireEffect(Vector3 targetPos)
	{
		hitEffect.transform.position = targetPos;
		// isLeftShot starts false, so the first shot uses the right side, and it flips after each
		// shot.
		if(isLeftShot)
		{
			bulletEffectLeft.gameObject.SetActive(true);
			// A distance of 2 gives a 0.2 s lifetime.
			bulletEffectLeft.startLifetime = closeDistance * 0.1f;
		}
		else
		{
			bulletEffectRight.gameObject.SetActive(true);
			bulletEffectRight.startLifetime = closeDistance * 0.1f;
		}
		hitEffect.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		bulletEffectLeft.gameObject.SetActive(false);
		bulletEffectRight.gameObject.SetActive(false);
		hitEffect.gameObject.SetActive(false);
		isLeftShot = !isLeftShot;
		status = StaticSet.en_gunnerStatus.idle;
		AnimationGunner(status);
	}
}
