/*
 * Fires a missile: FireEffect resets it to the local position cached in Start, tweens it to the
 * hit point over 0.2 s, then hides it.
 */
using UnityEngine;
using System.Collections;

public class BonusGunnerBen : BonusGunner
{
	public ParticleSystem fogEffect;
	public ParticleSystem hitEffect;
	public Transform missile;
	Vector3 missileInitPos;

	public void Start()
	{
		missileInitPos = missile.localPosition;
	}

	public override IEnumerator FireEffect(Vector3 targetPos)
	{
		missile.localPosition = missileInitPos;
		missile.gameObject.SetActive(true);
		iTween.MoveTo(missile.gameObject, iTween.Hash("position", targetPos, "time", 0.2f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.2f);
		missile.gameObject.SetActive(false);
	}
}
