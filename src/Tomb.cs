/*
 * Starts smoke effect 0 in Awake. Clicking house toggles that smoke by click-count parity. Any
 * other object plays clip 02 and effects 1 and 2 only on its first click.
 */
using UnityEngine;

public class Tomb : BackGround, IObjectClicker {

	void Awake() {
		//집에서 나오는 연기 파티클
		GetEffectList()[0].GetComponent<ParticleSystem>().Play();
	}

	public void ObjectClick(GameObject obj) {
		objClickCount[obj]++;

		//집 용의자를 클릭했을 때
		if (obj.name.Equals("house")) {
			// The smoke is already running from Awake, so the first (odd) click stops it and the
			// second starts it again.
			if (objClickCount[obj] % 2 == 0) {
				GetEffectList()[0].GetComponent<ParticleSystem>().Play();
			} else {
				GetEffectList()[0].GetComponent<ParticleSystem>().Stop();
			}
		} else {	//나무 십자가 용의자를 클릭했을 때
			if (objClickCount[obj] <= 1) {
				obj.GetComponent<Animation>().Play("02");
				GetEffectList()[1].SetActive(true);
				GetEffectList()[1].GetComponent<ParticleSystem>().Play();
				GetEffectList()[2].SetActive(true);
				GetEffectList()[2].GetComponent<ParticleSystem>().Play();
			}
		}
	}
}
