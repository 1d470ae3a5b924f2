/*
 * Counts clicks per object. lab_01 plays clip 02 and effect 0 on its first click only. Any other
 * click animates object index 1 and plays effects 1 and 2 on every click.
 */
using UnityEngine;

public class Laboratory : BackGround, IObjectClicker {

	public void ObjectClick(GameObject obj) {
		objClickCount[obj]++;

		if (obj.name.Equals("lab_01")) {		//실험체 용의자를 클릭했을 때
			ClickBarrel(obj);
		} else {								//호스 용의자를 클릭했을 때
			ClickPipe(obj);
		}
	}

	void ClickBarrel(GameObject obj) {
		if (objClickCount[obj] <= 1) {
			obj.GetComponent<Animation>().Play("02");
			GetEffectList()[0].SetActive(true);
			GetEffectList()[0].GetComponent<ParticleSystem>().Play();
		}
	}

	void ClickPipe(GameObject obj) {		
		// Animates object index 1, whichever non-lab_01 object was clicked.
		GetObjectList()[1].GetComponent<Animation>().Play();
		GetEffectList()[1].SetActive(true);
		GetEffectList()[1].GetComponent<ParticleSystem>().Play();
		GetEffectList()[2].SetActive(true);
		GetEffectList()[2].GetComponent<ParticleSystem>().Play();
	}
}
