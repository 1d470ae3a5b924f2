/*
 * Shows one block of ice over a zombie and keeps it there. ShowIceEff places the ice, starts the
 * effect and starts a follower that moves the ice to its target every 0.1 s. BreakIceEff swaps the
 * ice for a break effect that hides itself after a second.
 */
using System.Collections;
using UnityEngine;

public class IceBerg : MonoBehaviour
{
	public Transform iceTrans;
	public GameObject iceEff;
	public GameObject breakEff;
	public ParticleSystem iceParticle;

	public Transform targetZombie;
	
	private WaitForSeconds waitSec;

	void Awake() {
		waitSec = new WaitForSeconds(.1f);
	}

	IEnumerator FlowTargetZombie()
	{
		while(true)
		{
			if (targetZombie != null)
			{
				iceTrans.position = targetZombie.position;
			}
			yield return waitSec;
		}
	}

	public void ShowIceEff(Zombie zombie, float size)
	{
		// Offset 0.05 along negative z from the zombie; the follower later moves the ice to the
		// exact position without this offset.
		iceTrans.transform.position = zombie.zombieTrans.position + Vector3.back * 0.05f;
		iceParticle.startSize = size;
		iceEff.gameObject.SetActive(true);
		iceParticle.Play();

		targetZombie = zombie.zombieTrans;
		StartCoroutine(FlowTargetZombie());
	}
	
	public void BreakIceEff()
	{
		// Does nothing when the ice isn't showing, so breaking an unused ice plays no break
		// effect.
		if (iceEff.gameObject.activeInHierarchy)
		{
			breakEff.gameObject.SetActive(true);
			iceEff.gameObject.SetActive(false);
			StartCoroutine(HideBreakEff());
		}
	}
	IEnumerator HideBreakEff() {
		yield return new WaitForSeconds(1f);
		breakEff.SetActive(false);
		// This also ends FlowTargetZombie, one second after the break, unless the ice was shown
		// again meanwhile and follows a new zombie.
		if (!iceEff.activeSelf)
			StopAllCoroutines();
	}
}
