/*
 * Handles clicks on this stage's objects, ignoring any object that is not in the list or has no
 * Animation. It counts each accepted click and dispatches by name. prison01 reacts only on its
 * first click. ston01 and ston02 play clip 02 with effect 1 or 2 on clicks one and two, then clip
 * 03 with effect 3 or 4 on click three. Any other object is treated as a torch.
 */
using UnityEngine;

public class Cave : BackGround, IObjectClicker {

	public void ObjectClick(GameObject obj) {
		// This guard means objClickCount is only indexed for listed objects, so the lookup below
		// cannot miss.
		if (IsExists(obj) && obj.GetComponent<Animation>() != null) {
			objClickCount[obj]++;

			if (obj.name.Equals("prison01")) {		//감옥 용의자를 클릭했을 때
				ClickPrision(obj);
			} else if (obj.name.Equals("ston01") || obj.name.Equals("ston02")) {	//석상 용의자를 클릭했을 때
				ClickStone(obj);
			} else {								//횃불 용의자를 클릭했을 때
				ClickTorch(obj);
			}
		}
	}

	void ClickPrision(GameObject obj) {
		if (objClickCount[obj] <= 1) {
			obj.GetComponent<Animation>().Play("02");
			GetEffectList()[0].SetActive(true);
		}      
	}

	void ClickStone(GameObject obj) {
		if (objClickCount[obj] <= 2) {
			obj.GetComponent<Animation>().Play("02");
			
			if (obj.name.Equals("ston01")) {
				GetEffectList()[1].SetActive(true);
				GetEffectList()[1].GetComponent<ParticleSystem>().Play();
			} else {
				GetEffectList()[2].SetActive(true);
				GetEffectList()[2].GetComponent<ParticleSystem>().Play();
			}
		} else if (objClickCount[obj] == 3) {
			obj.GetComponent<Animation>().Play("03");

			if (obj.name.Equals("ston01")) {
				GetEffectList()[3].SetActive(true);
				GetEffectList()[3].GetComponent<ParticleSystem>().Play();
			} else {
				GetEffectList()[4].SetActive(true);
				GetEffectList()[4].GetComponent<ParticleSystem>().Play();
			}
		}
	}

	void ClickTorch(GameObject obj) {
		// torch01 turns effect 5 on and effect 7 off; any other torch uses effects 6 and 8.
		if (obj.name.Equals("torch01")) {
			GetEffectList()[5].SetActive(true);
			GetEffectList()[7].SetActive(false);
		} else {
			GetEffectList()[6].SetActive(true);
			GetEffectList()[8].SetActive(false);
		}
	}
}
