using UnityEngine;
using System.Collections;

/// <summary>
/// Handles clicks on stones and torches. ston01 or ston02 fires effect 0 or 1 and plays clip 02
/// with its collider off. A coroutine then returns it to clip 01 and re-enables clicking. torch01
/// turns effect 2 on and 4 off, and any other torch turns effect 3 on and 5 off.
/// </summary>
public class Lava : BackGround, IObjectClicker {
    
	public void ObjectClick(GameObject obj) {
		//돌 용의자를 클릭했을 때
		if (obj.name.Equals("ston01") || obj.name.Equals("ston02")) {
			ClickStone(obj);
		} else {	//횃불 용의자를 클릭했을 때
			ClickTorch(obj);
		}
	}

	void ClickStone(GameObject obj) {
		if (obj.name.Equals("ston01")) {
			GetEffectList()[0].SetActive(true);
			GetEffectList()[0].GetComponent<ParticleSystem>().Play();
		} else {
			GetEffectList()[1].SetActive(true);
			GetEffectList()[1].GetComponent<ParticleSystem>().Play();
		}
		Animation anim = obj.GetComponent<Animation>();
		// Disabling the collider blocks further clicks until clip 02 has finished.
		obj.GetComponent<BoxCollider>().enabled = false;
		anim.Play("02");

		// The wait equals clip 02's length, so clip 01 resumes right as clip 02 ends.
		StartCoroutine(StartLoopAnim(anim["02"].length, obj, anim));
	}

	void ClickTorch(GameObject obj) {
		if (obj.name.Equals("torch01")) {
			GetEffectList()[2].SetActive(true);
			GetEffectList()[4].SetActive(false);
		} else {
			GetEffectList()[3].SetActive(true);
			GetEffectList()[5].SetActive(false);
		}
	}

	IEnumerator StartLoopAnim(float waitTime, GameObject obj, Animation anim) {
		yield return new WaitForSeconds(waitTime);
		anim.Play("01");
		obj.GetComponent<BoxCollider>().enabled = true;
	}
}
