/*
 * Shows bullet and hit particles at the target for 0.2 s, then returns the gunner to idle; unlike
 * Chelsey, Dan and Larry, the bullet lifetime is not scaled by distance.
 */
using UnityEngine;
using System.Collections;

public class BonusGunnerPhil : BonusGunner 
{
	public ParticleSystem bulletEffect;
	public ParticleSystem hitEffect;

	public override IEnumerator FireEffect(Vector3 targetPos)
	{
		hitEffect.transform.position = targetPos;
		bulletEffect.gameObject.SetActive(true);
		hitEffect.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		bulletEffect.gameObject.SetActive(false);
		hitEffect.gameObject.SetActive(false);
		status = StaticSet.en_gunnerStatus.idle;
		AnimationGunner(status);
	}

}
