/*
 * Plays the clicked object's default animation, then starts effect 0 for forest_saw or effect 1
 * for any other object.
 */
using UnityEngine;

public class Forest : BackGround, IObjectClicker{

	public void ObjectClick(GameObject obj) {
		obj.GetComponent<Animation>().Play();

		//톱 용의자를 클릭했을 때
		if (obj.name.Equals("forest_saw")) {
			GetEffectList()[0].SetActive(true);
			GetEffectList()[0].GetComponent<ParticleSystem>().Play();
		} else {	//날개 용의자를 클릭했을 때
			GetEffectList()[1].SetActive(true);
			GetEffectList()[1].GetComponent<ParticleSystem>().Play();
		}
	}
}
