/*
 * Star-grade tab of a gunner's info screen, where DNA is spent to raise the gunner's sub-grade
 * and, once a grade is mastered, to evolve it to the next grade. UpdateGunnerInfo reads the gunner
 * chosen by SetGunner from Player and caches its grade, sub-grade and price. It then redraws the
 * DNA icons, grade buttons, stars, sub-grade grid and model. Clicks go through OnClickGrade, which
 * either spends DNA directly or opens DialogManager's evolution dialog; OnEvolutionGunner and
 * OnCancelEvolution close that dialog. SetGunner must run first, since every member indexes by the
 * cached gunner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StarLevelUpTab : MonoBehaviour
{
	public GunnerInfo gunnerInfo;

	private en_gunners _gunner;
	private en_gunnersGrade _grade;
	private int _grade_sub;
	/// <summary>
	/// Starts at 0 and is only replaced while the sub-grade is below the master level, so a
	/// mastered gunner keeps whatever price was read before.
	/// </summary>
	private BigNumbers.BigNumber _price = 0;
	private Gunner _gunnerComponent;

	public Transform GunnerGroup;

	public UISprite countDNAIcon;
	public UILabel countDNA;

	public List<GameObject> starList;
	
	public UITable starTable;

	public UISprite evolutionBlackBG;

	public GameObject evolutionEffectPrefab;

	public List<GradeButtonControl> buttonList;

	public UIWidget[] grid_subGrade;
	public List<UILabel> label_grade;
	public List<GameObject> label_master;
	public List<GameObject> priceGroup;
	public List<UILabel> label_priceList;
	public List<UISprite> sprite_priceIcon;

	public GameObject[] DanPrefabArr;
	public GameObject[] LarryPrefabArr;
	public GameObject[] PhilPrefabArr;
	public GameObject[] ChelseyPrefabArr;
	public GameObject[] BenPrefabArr;

	public void SetGunner(en_gunners gunner)
	{
		_gunner = gunner;
	}

	public void UpdateGunnerInfo()
	{
		_gunnerComponent = Player.GetInstance.listGunner[(int)_gunner];
		_grade = _gunnerComponent.grade;
		_grade_sub = _gunnerComponent.grade_sub;
		
		// GUNNEREVOLUTIONPRICE is indexed by the raw sub-grade, so sub-grade 7 reads entry 7; the
		// table needs an entry for each sub-grade below GRADESUBMASTERLEVEL.
		if(_grade_sub < ConfigGame.GetInstance.GRADESUBMASTERLEVEL)
		{
			_price = Gunner.GUNNEREVOLUTIONPRICE[_grade_sub];
		}

		for (int i = 0; i < sprite_priceIcon.Count; i++)
		{
			SetDNAIcon(sprite_priceIcon[i]);
		}
		SetDNAIcon(countDNAIcon);


		countDNA.text = "x" + GameUtil.GetInstance.GetNumberFormat(GetDNACount());
		SetButton();
		SetStar((int)_grade);
		SetSubGrade(_grade_sub);
		UpdateModel((int)_grade);
		evolutionEffectPrefab.GetComponent<ParticleSystem>().Clear();
	}

	/// <summary>
	/// Stars are active up to and including the grade index, so grade 2 lights three stars;
	/// Reposition re-lays the table after the active set changes.
	/// </summary>
	public void SetStar(int grade)
	{
		for (int i = 0; i < starList.Count; i++)
		{
			if(i <= grade)
				starList[i].SetActive(true);
			else
				starList[i].SetActive(false);
		}

		starTable.Reposition();
	}

	/// <summary>
	/// Only the current grade's sub-grade grid stays visible at alpha 1, and the sub-grade value is
	/// handed to that grade's button.
	/// </summary>
	public void SetSubGrade(int subGrade)
	{
		for (int i = 0; i < grid_subGrade.Length; i++)
		{
			grid_subGrade[i].alpha = 0f;
		}
		grid_subGrade[(int)_grade].alpha = 1f;
		buttonList[(int)_grade].SetSubGrade(subGrade);
	}

	public void SetDNAIcon(UISprite icon)
	{
		switch (_gunner)
		{
			case en_gunners.DoctorDan :
				icon.spriteName = "dna_dan";
				break;
			
			case en_gunners.LumberjackLarry :
				icon.spriteName = "dna_larry";
				break;
			
			case en_gunners.FamerPhil :
				icon.spriteName = "dna_phil";
				break;
			
			case en_gunners.CheerleaderChelsey :
				icon.spriteName = "dna_chelsey";
				break;
			
			case en_gunners.BabyBen :
				icon.spriteName = "dna_ben";
				break;
		}
	}

	/// <summary>
	/// Redraws each grade button as passed, current, next or locked. A sub-grade whose remainder by
	/// 6 is 5 (5, 11, 17...) marks the current grade as mastered and opens the next grade.
	/// Sub-grade 0 never counts as mastered.
	/// </summary>
	public void SetButton()
	{
		buttonList[(int)_grade].SetButtonSprite("btn2");

		for (int i = 0; i < buttonList.Count; i++)
		{
			if(i < (int)_grade)
			{
				buttonList[i].SetButtonSprite("btn4");
				label_master[i].SetActive(true);
				priceGroup[i].SetActive(false);
			}
			else if(i == (int)_grade)
			{
				if(_grade_sub != 0 && _grade_sub % 6 == 5)
				{
					buttonList[i].SetButtonSprite("btn4");
					label_master[i].SetActive(true);
					priceGroup[i].SetActive(false);
				}
				else
				{
					buttonList[i].SetButtonSprite("btn3");
					// The price is shown green when the gunner's DNA covers it and red otherwise,
					// using NGUI colour tags closed by "[-]".
					if(GetDNACount() >= (BigNumbers.BigNumber)_price.ToIntString())
					{
						label_priceList[i].text = "[00FF00]" +
							GameUtil.GetInstance.GetNumberFormat(_price) +
								"[-]";
					}
					else
					{
						label_priceList[i].text = "[FF0000]" +
							GameUtil.GetInstance.GetNumberFormat(_price) +
								"[-]";
					}
					label_master[i].SetActive(false);
					priceGroup[i].SetActive(true);
					SetDNAIcon(sprite_priceIcon[i]);
				}
			}
			else
			{
				if(_grade_sub != 0 &&
				   _grade_sub % 6
				   == 5)
				{
					// Only the grade right after a mastered one unlocks, showing the same cached
					// price. At god no button unlocks, and every later grade stays locked.
					if(_grade != en_gunnersGrade.god && i == (int)_grade + 1)
					{
						buttonList[i].SetButtonSprite("btn2");
						if(GetDNACount() >= (BigNumbers.BigNumber)_price.ToIntString())
						{
							label_priceList[i].text = "[00FF00]" +
								GameUtil.GetInstance.GetNumberFormat(_price) +
									"[-]";
						}
						else
						{
							label_priceList[i].text = "[FF0000]" +
								GameUtil.GetInstance.GetNumberFormat(_price) +
									"[-]";
						}
						label_master[i].SetActive(false);
						priceGroup[i].SetActive(true);
					}
					else
					{
						buttonList[i].SetButtonSprite("btn1");
						label_master[i].SetActive(false);
						priceGroup[i].SetActive(true);	
						label_priceList[i].text = "Lock";
						sprite_priceIcon[i].spriteName = "icon_lock";
					}
				}
				else
				{
					buttonList[i].SetButtonSprite("btn1");
					label_master[i].SetActive(false);
					priceGroup[i].SetActive(true);	
					label_priceList[i].text = "Lock";
					sprite_priceIcon[i].spriteName = "icon_lock";
				}
			}
		}

		// For grade labels, passed grades show " 5" and the current grade shows its sub-grade
		// modulo 6, so sub-grade 8 gives " 2". Sub-grade 0 and future grades show only the
		// localized name.
		for (int i = 0; i < buttonList.Count; i++)
		{
			if(i < (int)_grade)
			{
				label_grade[i].text = Localization.Get("grade_" + 
				                                              System.Enum.GetName(typeof(en_gunnersGrade), i)) + 
					" 5";
			}
			else if(i == (int)_grade)
			{
				if(_grade_sub != 0)
				{
					label_grade[i].text = Localization.Get("grade_" + 
					                                              System.Enum.GetName(typeof(en_gunnersGrade), i)) +
						" " + _grade_sub % 6;
				}
				else
				{
					label_grade[i].text = Localization.Get("grade_" + 
					                                              System.Enum.GetName(typeof(en_gunnersGrade), i));
				}
			}
			else
			{
				label_grade[i].text = Localization.Get("grade_" + 
				                                              System.Enum.GetName(typeof(en_gunnersGrade), i));
			}
		}
	}

	/// <summary>
	/// Hides all models under GunnerGroup, then activates and returns the model for the grade only
	/// when this tab is gunnerInfo's current tab; otherwise it returns null and shows nothing. An
	/// unlisted gunner gets DanPrefabArr's model returned without it being activated.
	/// </summary>
	private GameObject UpdateModel(int grade)
	{
		DisableModel();
		
		if(gunnerInfo.currentTab.Equals(gameObject))
		{
			switch(_gunner)
			{
			case en_gunners.DoctorDan:
				DanPrefabArr[grade].SetActive(true);
				return DanPrefabArr[grade];
				
			case en_gunners.LumberjackLarry:
				LarryPrefabArr[grade].SetActive(true);
				return LarryPrefabArr[grade];
				
			case en_gunners.FamerPhil:
				PhilPrefabArr[grade].SetActive(true);
				return PhilPrefabArr[grade];
				
			case en_gunners.CheerleaderChelsey:
				ChelseyPrefabArr[grade].SetActive(true);
				return ChelseyPrefabArr[grade];
				
			case en_gunners.BabyBen:
				BenPrefabArr[grade].SetActive(true);
				return BenPrefabArr[grade];
				
			default :
				return DanPrefabArr[grade];
			}
		}

		return null;
	}

	private void DisableModel()
	{
		try
		{
			for(int i = 0; i < GunnerGroup.childCount; i++)
			{
				GunnerGroup.GetChild(i).gameObject.SetActive(false);
			}
		}
		catch(System.Exception)
		{
		}
	}

	public BigNumbers.BigNumber GetDNACount()
	{
		return Player.GetInstance.gunnerDNA[(int)_gunner];
	}

	/// <summary>
	/// Maps the button name to a grade; an unknown name keeps the current grade. A lower grade only
	/// refreshes. The current grade spends DNA on a sub-grade step when affordable and not
	/// mastered, then refreshes. A higher grade acts only when it is the next one and the current
	/// grade is mastered: it opens the evolution dialog if DNA covers the price.
	/// </summary>
	public void OnClickGrade(string buttonName)
	{
		int clickGrade = (int)_grade;

		switch(buttonName)
		{
			case "Button_grade1" :
				clickGrade = (int)en_gunnersGrade.initial;
				break;
			
			case "Button_grade2" :
				clickGrade = (int)en_gunnersGrade.advanced;
				break;
			
			case "Button_grade3" :
				clickGrade = (int)en_gunnersGrade.excellent;
				break;
			
			case "Button_grade4" :
				clickGrade = (int)en_gunnersGrade.deity;
				break;
			
			case "Button_grade5" :
				clickGrade = (int)en_gunnersGrade.god;
				break;	
		}

		if(clickGrade < (int)_grade)
		{
			gunnerInfo.UpdateGunnerInfo();
		}
		else if(clickGrade == (int)_grade)
		{
			if(GetDNACount()>= (BigNumbers.BigNumber)_price.ToIntString())
			{
				// When the grade is mastered, clicking the current grade with enough DNA spends
				// nothing and just refreshes.
				if(_grade_sub % 6 != 
				   5)
				{
					UpgradeSubGrade();
				}
			}
			else
			{
				SoundManager.GetInstance.PlaySFX(en_effectSound.reject);
				DialogManager.GetInstance.NotificationMessage(Localization.Get("notEnoughAny"));
			}
			gunnerInfo.UpdateGunnerInfo();
		}
		else
		{
			if(_grade_sub % 6 == 	 
			   5 && 
				clickGrade == (int)_grade + 1)
			{
				if(GetDNACount()>= (BigNumbers.BigNumber)_price.ToIntString())
				{
					DialogManager.GetInstance.EnableGunnerEvolution();
				}
				else
				{
					SoundManager.GetInstance.PlaySFX(en_effectSound.reject);
					DialogManager.GetInstance.NotificationMessage(Localization.Get("notEnoughAny"));
				}
			}
		}
	}

	/// <summary>
	/// StartCoroutine runs the body up to its first yield at once, so the gunner is evolved and the
	/// panel refreshed before this method returns.
	/// </summary>
	public void UpgradeSubGrade()
	{
		Player.GetInstance.UseDNA(_gunner, _price);
		SoundManager.GetInstance.PlaySFX(en_effectSound.gunner_evolution);
		StartCoroutine(UpgradeSubGradeAnim());
	}

	IEnumerator UpgradeSubGradeAnim()
	{
		// Toggling the effect off and on before Play restarts its burst even while it is running.
		evolutionEffectPrefab.SetActive(false);
		evolutionEffectPrefab.SetActive(true);
		evolutionEffectPrefab.GetComponent<ParticleSystem>().Play();

		_gunnerComponent.EvolutionGunner();
		gunnerInfo.UpdateGunnerInfo();
		yield return null;
	}

	public void OnEvolutionGunner()
	{
		// DNA is charged and the gunner evolved at confirmation, before the animation plays, so
		// closing the tab mid-animation loses neither.
		Player.GetInstance.UseDNA(_gunner, _price);
		_gunnerComponent.EvolutionGunner();
		DialogManager.GetInstance.DisableGunnerEvolution();
		SoundManager.GetInstance.PlaySFX(en_effectSound.gunner_evolution2);
		StartCoroutine(EvolutionAnim());
	}

	public void OnCancelEvolution()
	{
		DialogManager.GetInstance.DisableGunnerEvolution();
	}

	IEnumerator EvolutionAnim()
	{
		// This is the old-grade model (_grade is read again by UpdateGunnerInfo), spun while the
		// screen darkens; it is swapped for the new-grade model after the refresh.
		GameObject model = UpdateModel((int)_grade);
		Quaternion beforModelRotation = model.transform.rotation;
		// iTween's RotateBy counts whole turns, so y 10 spins the old model ten times over 2.5
		// seconds, speeding up.
		iTween.RotateBy(model, iTween.Hash("y", 10f, "time", 2.5f, 
			"easetype", iTween.EaseType.easeInCubic, "ignoretimescale", true));

		// Starts the overlay almost transparent, so TweenAlpha fades it from there up to 1 over
		// one second.
		evolutionBlackBG.alpha = 0.001f;
		evolutionBlackBG.gameObject.SetActive(true);
		TweenAlpha.Begin(evolutionBlackBG.gameObject, 1f, 1f);

		// The waits use real time and the tweens ignore time scale, so the sequence plays even
		// with Time.timeScale at 0.
		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 2.5f));

		evolutionEffectPrefab.SetActive(false);
		evolutionEffectPrefab.SetActive(true);
		evolutionEffectPrefab.GetComponent<ParticleSystem>().Play();

		gunnerInfo.UpdateGunnerInfo();
		
		// The spin is stopped and the old model's rotation restored before it is hidden, so it
		// faces the right way when shown again.
		iTween.Stop(model);
		model.transform.rotation = beforModelRotation;
		// The model picked here is turned one full time over 2.5 seconds; the waits of 2 and 1
		// second let the overlay hold and then fade out before it is deactivated.
		model = UpdateModel((int)_grade);
		iTween.RotateBy(model, iTween.Hash("y", 1f, "time", 2.5f, "ignoretimescale", true));

		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 2f));

		TweenAlpha.Begin(evolutionBlackBG.gameObject, 1f, 0f);

		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1f));

		evolutionBlackBG.gameObject.SetActive(false);
		yield return null;
	}

	void OnDisable()
	{
		try
		{
			DisableModel();
			evolutionBlackBG.gameObject.SetActive(false);
			evolutionEffectPrefab.GetComponent<ParticleSystem>().Clear();
		}
		catch(System.Exception)
		{
		}
	}
}
