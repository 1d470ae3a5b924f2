/*
 * Counts clicks per object. metro_04 plays clip 02 with effect 1 on its first two clicks, clip 03
 * with effect 2 on the third, and nothing after that. Every other object plays clip 02 on each
 * click, and metro_03 also plays effect 0.
 */
using UnityEngine;

public class Metro : BackGround, IObjectClicker {

	public void ObjectClick(GameObject obj) {
		objClickCount[obj]++;

		if (obj.name.Equals("metro_04")) {			//팻말 용의자를 클릭했을 때
			if (objClickCount[obj] <= 2) {
				obj.GetComponent<Animation>().Play("02");
				GetEffectList()[1].SetActive(true);
				GetEffectList()[1].GetComponent<ParticleSystem>().Play();
			} else if (objClickCount[obj] == 3) {
				obj.GetComponent<Animation>().Play("03");
				GetEffectList()[2].SetActive(true);
				GetEffectList()[2].GetComponent<ParticleSystem>().Play();
			}
		} else {									//안전발판 용의자를 클릭했을 때
			ClickSafeBar(obj);
		}
	}

	void ClickSafeBar(GameObject obj) {
		obj.GetComponent<Animation>().Play("02");

		if (obj.name.Equals("metro_03")) {
			GetEffectList()[0].SetActive(true);
			GetEffectList()[0].GetComponent<ParticleSystem>().Play();
		}
	}
}
