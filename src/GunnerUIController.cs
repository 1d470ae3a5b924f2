/*
 * Drives one gunner's overhead UI: HP slider, ammo label, fever gauge, a speech bubble and a
 * countdown widget shared by reload and resurrection. ShowBubble fades a localized line in and
 * out. ShowReload and ShowResurrection fill reloadSprite from 0 to 1 over a given time.
 * ResurrectionUI reuses that countdown for a 10 second revive, then calls Resurrection on the
 * gunner. SetFeverSprite makes the gunner touchable once the gauge is full, and OnClickGunner maps
 * a touched object's name to a fixed index in the player's gunner list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GunnerUIController : MonoBehaviour {

	public UILabel bubbleLabel;
	
	public UISlider hpSlider;
	public UILocalize reloadLabel;
	public UISprite reloadSprite;
	
	public UILabel reloadTimeLabel;
	public UILabel ammoLabel;
	
	public UISprite feverGage;
	public GameObject feverTouchMe;
	public BoxCollider GunnerTouchCollider;

	public bool isFever;

	public void InitUI()
	{
		// The key is reset here because resurrection switches it to another key.
		reloadLabel.key = "reload";
		ammoLabel.text = string.Empty;
		feverGage.fillAmount = 0;
		reloadTimeLabel.text = string.Empty;
		reloadSprite.fillAmount = 0;
		
		reloadSprite.gameObject.SetActive(false);
		bubbleLabel.gameObject.SetActive(false);
		
		SetVisibleGunnerUI(false);
		
		feverTouchMe.SetActive(false);
		GunnerTouchCollider.enabled = false;
	}
	
	public IEnumerator ShowBubble(string key)
	{
		TweenAlpha tweenAlpha = bubbleLabel.GetComponent<TweenAlpha>();

		bubbleLabel.GetComponent<UILocalize>().key = key;
		bubbleLabel.gameObject.SetActive(true);
		
		// The tween is rewound before from and to change so each fade restarts from its new start
		// value.
		tweenAlpha.ResetToBeginning();
		tweenAlpha.from = 0;
		tweenAlpha.to = 1;
		tweenAlpha.PlayForward();
		
		// WaitForSeconds uses scaled time, so the bubble stays longer while the game is slowed.
		yield return new WaitForSeconds(ConfigGame.durationBubble);
		
		tweenAlpha.ResetToBeginning();
		tweenAlpha.from = 1;
		tweenAlpha.to = 0;
		tweenAlpha.PlayForward();
		
		yield return new WaitForSeconds(0.3f);

		bubbleLabel.gameObject.SetActive(false);
	}
	
	public void HideBubble()
	{
		bubbleLabel.gameObject.SetActive(false);
	}

	public IEnumerator ShowReload(float reloadTime)
	{
		reloadTimeLabel.text = reloadTime.ToString();
		reloadSprite.fillAmount = 0;
		
		reloadSprite.gameObject.SetActive(true);
		
		float startTime = Time.time;
		float endTime = Time.time + reloadTime;
		// Fill is elapsed time times the reciprocal; with reloadTime 2 and 0.5 s elapsed, fill is
		// 0.25.
		float reloadTimeOffset = 1 / reloadTime;
		
		while(true)
		{
			// Two yields per pass update the label and fill every other frame. The end check runs
			// after the update, so the last values shown can be slightly past zero remaining or
			// full.
			yield return null;
			reloadTimeLabel.text = (endTime - Time.time).ToString ("0.0");
			reloadSprite.fillAmount = (Time.time - startTime) * reloadTimeOffset;
			
			if(Time.time > endTime)
			{
				break;
			}
			
			yield return null;
	    }
	    
	    reloadSprite.gameObject.SetActive(false);
	}
	
	public void HideRelaod()
	{
		reloadSprite.gameObject.SetActive(false);
	}
	
	
	public IEnumerator ShowResurrection(float time)
	{
		reloadLabel.key = "resurrection";
		// Disabling and re-enabling the UILocalize component makes it apply the new key right
		// away.
		reloadLabel.enabled = false;
		reloadLabel.enabled = true;
		
		yield return null;
		
		reloadTimeLabel.text = time.ToString();
		reloadSprite.fillAmount = 0;
		
		float startTime = Time.time;
		float endTime = Time.time + time;
		float reloadTimeOffset = 1 / time;
		
		while(Time.time < endTime)
	    {
			reloadTimeLabel.text = (endTime - Time.time).ToString ("0.0");
			reloadSprite.fillAmount = (Time.time - startTime) * reloadTimeOffset;
			
			// Updates come once a second, so the label steps 10.0, 9.0 and so on, and the fill
			// peaks near 0.9 before the sprite hides.
			yield return new WaitForSeconds(1f);
	    }
	    
	    reloadSprite.gameObject.SetActive(false);
	}
	
	public IEnumerator ResurrectionUI(en_gunners gunner)
	{
		yield return new WaitForSeconds(1.5f);

		reloadTimeLabel.gameObject.SetActive(true);
	    reloadSprite.gameObject.SetActive(true);

		yield return StartCoroutine(ShowResurrection ( 10f));
		// The reload key is restored before the gunner comes back.
		reloadLabel.key = "reload";

		Player.GetInstance.listGunner[(int)gunner].Resurrection();
	}

	public void SetAmmoLabel(int ammo, int magazine)
	{
		if (ammo == 0)
		{
			// NGUI color markup shows an empty magazine in red, e.g. "[FF0000]0[-]/30".
			ammoLabel.text = "[FF0000]" + ammo + "[-]/" + magazine;
		}
		else
		{
			ammoLabel.text = ammo + "/" + magazine;
		}
	}

	public void SetFeverSprite(float feverGage)
	{
		this.feverGage.fillAmount = feverGage;

		// A full gauge makes the gunner touchable every call. The yellow color and sound play only
		// on entering fever, because isFever guards them; nothing here clears isFever.
		if (feverGage >= 1)
		{
			feverTouchMe.SetActive(true);
			GunnerTouchCollider.enabled = true;

			if (isFever == false)
			{
				isFever = true;
				this.feverGage.color = Color.yellow;
				SoundManager.GetInstance.PlaySFX(en_effectSound.se_gunner_frenzyGage);
			}
		}
		else
		{
			feverTouchMe.SetActive(false);
			GunnerTouchCollider.enabled = false;

			if (isFever == false)
			{
				this.feverGage.color = Color.gray;
			}
		}
	}

	public IEnumerator FeverGageColorChange()
	{
		// Blinks red and white every 0.1 s until other code clears isFever, then leaves the gauge
		// gray.
		while (isFever)
		{
			feverGage.color = Color.red;
			yield return new WaitForSeconds(0.1f);
			feverGage.color = Color.white;
			yield return new WaitForSeconds(0.1f);
		}

		feverGage.color = Color.gray;
	}

	public void SetHPSprite(float hp)
	{
		hpSlider.value = hp;
	}

	public void SetVisibleGunnerUI(bool visible)
	{
		hpSlider.gameObject.SetActive(visible);
		ammoLabel.gameObject.SetActive(visible);
		feverGage.gameObject.SetActive(visible);
	}

	public void OnClickGunner(GameObject gunner)
	{
		// Names outside these five cases do nothing.
		switch (gunner.name)
		{
			case "BenUI":
				{
					Player.GetInstance.listGunner[4].OnTouchGunner();
				}
				break;

			case "PhilUI":
				{
					Player.GetInstance.listGunner[2].OnTouchGunner();
				}
				break;

			case "DanUI":
				{
					Player.GetInstance.listGunner[0].OnTouchGunner();
				}
				break;

			case "LarryUI":
				{
					Player.GetInstance.listGunner[1].OnTouchGunner();
				}
				break;

			case "ChelseyUI":
				{
					Player.GetInstance.listGunner[3].OnTouchGunner();
				}
				break;
		}
	}
}
