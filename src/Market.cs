using UnityEngine;

/// <summary>
/// Plays clip 02 on the clicked object; market_02 also activates and plays effect 0.
/// </summary>
public class Market : BackGround, IObjectClicker {

	public void ObjectClick(GameObject obj) {
		obj.GetComponent<Animation>().Play("02");

		//상품진열대 용의자를 클릭했을 때
		if (obj.name.Equals("market_02")) {
			GetEffectList()[0].SetActive(true);
			GetEffectList()[0].GetComponent<ParticleSystem>().Play();
		}
	}
}
