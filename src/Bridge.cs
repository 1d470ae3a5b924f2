/*
 * Reacts to clicks on this stage's objects, keeping a per-object click count. The object named
 * car01 gets a repeatable animation that locks its collider until the clip ends; any other object
 * animates on its first two clicks and is swapped for an effect on the third.
 */
using UnityEngine;

public class Bridge : BackGround, IObjectClicker {

	public void ObjectClick(GameObject obj) {
		// Throws KeyNotFoundException for an object that was not in the serialized object list
		// when Start ran.
		objClickCount[obj]++;

		if (obj.name.Equals("car01")) {		//자동차 용의자를 클릭했을 때
			ClickCar(obj);
		} else {							//폐허 용의자를 클릭했을 때
			ClickBarricade(obj);
		}
	}

	void ClickCar(GameObject obj) {
		obj.GetComponent<Animation>().Play("02");
		GetEffectList()[3].SetActive(true);
		GetEffectList()[3].GetComponent<ParticleSystem>().Play();

		if (objClickCount[obj] <= 1) {
			GetEffectList()[4].SetActive(true);
		}

		obj.GetComponent<BoxCollider>().enabled = false;
		// Re-enables the collider only after clip 02 has finished; CarColliderOn targets object
		// index 3 in the list.
		Invoke("CarColliderOn", obj.GetComponent<Animation>()["02"].length);
	}

	void ClickBarricade(GameObject obj) {
		if (objClickCount[obj] <= 2) {
			obj.GetComponent<Animation>().Play("02");
		} else if (objClickCount[obj] == 3) {
			obj.SetActive(false);
			// Uses the object's list index as the effect index, so an object at index 1 turns on
			// effect 1.
			GetEffectList()[GetObjectList().IndexOf(obj)].SetActive(true);
		}
	}

	void CarColliderOn() {
		GetObjectList()[3].GetComponent<BoxCollider>().enabled = true;
	}
}
