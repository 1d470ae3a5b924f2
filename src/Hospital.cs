/*
 * Plays the clicked object's default animation; only hospi_01 also activates and plays effect 0.
 */
using UnityEngine;

public class Hospital : BackGround, IObjectClicker {

	public void ObjectClick(GameObject obj) {
		obj.GetComponent<Animation>().Play();

		//의료물품 용의자를 클릭했을 때
		if (obj.name.Equals("hospi_01")) {
			GetEffectList()[0].SetActive(true);
			GetEffectList()[0].GetComponent<ParticleSystem>().Play();
		}
	}
}
