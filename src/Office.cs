using UnityEngine;

/// <summary>
/// Plays clip 02 on the clicked object; office_01 also activates and plays effect 0.
/// </summary>
public class Office : BackGround, IObjectClicker{

	public void ObjectClick(GameObject obj) {
		obj.GetComponent<Animation>().Play("02");

		//서류상자 용의자를 클릭했을 때
		if (obj.name.Equals("office_01")) {
			GetEffectList()[0].SetActive(true);
			GetEffectList()[0].GetComponent<ParticleSystem>().Play();
		}
	}
}
