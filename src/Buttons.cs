/*
 * Switches the gameplay buttons on or off together. It also forwards a press to the gunner bound
 * to that button and runs the tutorial button's coroutine on this component.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	public GameObject[] buttons;
	
	public GameObject tutoButton;

	public void SetEnableButton(bool enable)
	{
		for (int i = 0; i < buttons.Length; i++) 
		{
			buttons[i].SetActive(enable);
		}
	}
	
	public void OnClickButton(BonusGunner clickedButton)
	{
		clickedButton.OpenFire();
	}
	
	public void OnClickTutoButton()
	{
		// Because the coroutine runs on this component, it stops if this object is disabled.
		StartCoroutine(Singleton<MiniGameManager>.GetInstance.bonusTutoMng.OnClickTutoButton());
	}
}
