/*
 * Runs a placed mine that arms with an effect and animation and, on its first contact with a
 * zombie, plays its trigger animation and then damages every active zombie within the radius given
 * to SetDamage by a share of its current health. Afterwards it swaps to the hit effect, shakes the
 * camera and destroys itself two seconds later.
 */
using System.Collections;
using BigNumbers;
using UnityEngine;

public class Mine : MonoBehaviour
{
	private float mineArea;
	public GameObject mineObj;
	public GameObject effectOn;
	public GameObject effectHit;
	public Animation anim;
	public SphereCollider collider;

	public void SetDamage(float area)
	{
		mineArea = area;
	}

	public void SetMine()
	{
		effectOn.SetActive(true);
		anim.Play("02");
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("zombie"))
		{
			// Disabling the trigger keeps other zombies from starting a second explosion.
			collider.enabled = false;
			anim.Play("03");
			StartCoroutine(ExprodeMine(col,anim["03"].length+0.1f));
		}
	}

	private IEnumerator ExprodeMine(Collider col, float delay)
	{
		yield return new WaitForSeconds(delay);
		Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.MineBoom);
		
		// Centered on the triggering zombie where it stands after the delay; mineArea is the
		// sphere radius.
		Collider[] hitColliders = Physics.OverlapSphere(col.transform.position, mineArea);
		int i = 0;
		while (i < hitColliders.Length)
		{
			if (hitColliders[i].CompareTag("zombie") && hitColliders[i].gameObject.activeInHierarchy)
			{
				Zombie targetZombie = hitColliders[i].GetComponent<Zombie>();
				// Damage is 30% of current health, or 3% for bosses.
				BigNumber damage = targetZombie.healthPoint * (0.3f * (targetZombie.isBoss ? 0.1f : 1f));
				targetZombie.UnderAttackZombie(null,damage , en_shotType.nomalShot,false);
			}
			i++;
		}
		
		mineObj.SetActive(false);
		effectOn.SetActive(false);
		effectHit.SetActive(true);
		Singleton<CameraController>.GetInstance.ShakeCamera(Vector3.one*0.2f, 0.15f);
		yield return new WaitForSeconds(2f);
		Destroy(gameObject);
	}
}
