/*
 * Runs the bottom tab bar. Clicking a tab button turns off that button's collider, plays a click
 * sound and starts OnClickTabProc. That coroutine either closes the open panel back to the status
 * tab or swaps in the chosen tab, scaling the background and tweening the main camera in step. The
 * fields currentTab, currentTween, currentButton and currentTable hold what is open between
 * clicks. OnClickTabProcEnd turns the collider back on only when the transition ends, so a button
 * cannot be clicked again mid-transition. Opening a tab sets the slow game speed, and closing one
 * restores normal speed only when the dialog manager is not paused.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BottomUIController : Singleton<BottomUIController>
{
	public UISprite playerHpGage_sprite;
	public TweenScale bottomUI_back;
	public GameObject bottomTabGroup;
	private TweenPosition mainCameraTween;
	private Player _player;
	private SoundManager _soundManager;
	TopUIController topUIController;
	
	public GameObject status_tab;
	public GameObject currentButton;
	public TweenScale currentTween;
	public GameObject currentTab;
	public UIScrollView currentTable;
	private TweenPosition tween_bottomTab;
	
	private DialogManager _dialogManager;
	
	public void SetPlayerHpGae(float hpGage)
	{
		playerHpGage_sprite.fillAmount = hpGage;
	}
	
	void Awake()
	{
		_dialogManager = DialogManager.GetInstance;
		_player = Player.GetInstance;
		_soundManager = SoundManager.GetInstance;
		
		mainCameraTween = Camera.main.GetComponent<TweenPosition>();
		tween_bottomTab = bottomTabGroup.GetComponent<TweenPosition>();
		
		// ResetTab plays the click sound, so it must run after _soundManager is assigned above.
		ResetTab();
		topUIController = TopUIController.GetInstance;
	}
	
	public void ResetTab()
	{
		currentButton.GetComponent<BoxCollider>().enabled = false;
		_soundManager.PlaySFX(en_effectSound.Button);
		// currentTab is passed as the selected tab, so OnClickTabProc always takes its close
		// branch and the bar returns to the status tab.
		StartCoroutine(OnClickTabProc(currentButton, currentTween, currentTab, currentTable));
		
		TutorialManager.GetInstance.OnClickCloseButton();
	}
	
	public void HideBottomTabUI()
	{
		ResetTab();

		// Tabs are closed before the bar slides out.
		tween_bottomTab.PlayReverse();
	}
	
	public void ShowBottomTabUI()
	{
		// Rewinding first makes the slide start from its beginning even if the tween was left
		// midway or finished.
		tween_bottomTab.ResetToBeginning();
		tween_bottomTab.PlayForward();
	}
	
	public void OnClickTab(GameObject button, TweenScale buttonTween, GameObject selectTab, UIScrollView table)
	{
		button.GetComponent<BoxCollider>().enabled = false;
		_soundManager.PlaySFX(en_effectSound.Button);
		
		// currentTab and currentTween change only inside the coroutine, but button and table are
		// recorded now so a later ResetTab targets them.
		currentButton = button;
		currentTable = table;
		StartCoroutine(OnClickTabProc(button, buttonTween, selectTab, table));

		if (TutorialManager.GetInstance.isTutorial)
		{
			TutorialManager.GetInstance.OnClickCloseButton();
		}
		else if (topUIController.isMenuOpen)
		{
			topUIController.isMenuOpen = true;
			topUIController.OnClickMenu();
		}
	}
	
	public IEnumerator OnClickTabProc(GameObject button, TweenScale buttonTween, GameObject selectTab, UIScrollView table)
	{
		Coroutine co = StartCoroutine(ResetPositionLoof(table));
		
		// 열려 있는데 창을 닫는게 아니라면
		if (!currentTab.Equals(status_tab))
		{
			// If a non-status tab is open, the panel shrinks and the camera moves back first.
			bottomUI_back.PlayReverse();

			mainCameraTween.PlayForward();
			
			// The wait is in real seconds because timeScale may still be slowed; with a background
			// duration of 0.4 s this waits 0.2 s.
			yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + bottomUI_back.duration / 2));
			
			table.ResetPosition();
			
			if(!_dialogManager.GetIsPaused())
			{
				Time.timeScale = ConfigGame.gameSpeed_normal;
			}
		}
		
		// Clicking the tab that is already open, or the status tab's button, closes the open tab
		// and shows the status tab again.
		if (currentTab.Equals(selectTab) || selectTab == status_tab) // 열려 있는데 창을 닫는거라면
		{
			// The second half-duration wait means closing an open tab takes one full background
			// duration in total.
			yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + bottomUI_back.duration / 2));

			if (currentTab != status_tab)
			{
				currentTab.SetActive(false);
			}
			
			if (currentTween != null)
			{
				currentTween.PlayReverse();
			}
			
			currentTween = null;
			
			// currentTween is now null, so the next tab opened has no previous button tween to
			// reverse.
			currentTab = status_tab;
			currentTab.SetActive(true);
			
			SetVisibleStatusUI(true);
		}
		else // 아니라면
		{
			// 이전 탭을 비활성화하고
			if (currentTab != status_tab)
			{
				currentTab.SetActive(false);
			}
			else
			{
				// When leaving the status tab, status_tab itself stays active; only its children
				// are hidden.
				SetVisibleStatusUI(false);
			}
			
			// 해당 버튼을 닫고
			if (currentTween != null)
			{
				currentTween.PlayReverse();
			}
			
			// 현재 버튼 상태로 변경한다.
			currentTween = buttonTween;
			// buttonTween is used without a null check here, unlike currentTween.
			currentTween.PlayForward();
			currentTab = selectTab;
			currentTab.SetActive(true);
			
			bottomUI_back.PlayForward();
			
			mainCameraTween.PlayReverse();
			
			// 만약 클릭한 탭이 status라면 게이지 뿌려줌
			if(currentTab == status_tab)
			{
				SetVisibleStatusUI(true);
			}
			
			Time.timeScale = ConfigGame.gameSpeed_slow;
			
			// The button stays disabled for the full opening duration.
			yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + bottomUI_back.duration));
		}
		
		OnClickTabProcEnd(button, buttonTween, selectTab);
		
		StopCoroutine(co);
	}
	
	private IEnumerator ResetPositionLoof(UIScrollView table)
	{
		while(true)
		{
			// This loop never ends by itself; it runs until the caller stops it.
			table.ResetPosition();
			yield return null;
		}
	}
	
	public void OnClickTabProcEnd(GameObject button, TweenScale buttonTween, GameObject selectTab)
	{
		button.GetComponent<BoxCollider>().enabled = true;
		
		TutorialManager.GetInstance.OnClickGunnerTab();
	}
	
	/// <summary>
	/// Two named children keep their GameObjects active and hide through their own SetVisible
	/// methods. Every other child is switched with SetActive.
	/// </summary>
	void SetVisibleStatusUI(bool visible)
	{
		for (int i =0 ; i < status_tab.transform.childCount ; ++i) 
		{
			if (status_tab.transform.GetChild(i).name.Equals("ItemButtonGroup"))
			{
				status_tab.transform.GetChild(i).GetComponent<DragItemGroup>().SetVisibleItemUI(visible);
			}
			else if(status_tab.transform.GetChild(i).name.Equals("ManaGroup"))
			{
				status_tab.transform.GetChild(i).GetComponent<ManaController>().SetVisibleUI(visible);
			}
			else
			{
				status_tab.transform.GetChild(i).gameObject.SetActive(visible);
			}
		}
	}
	
	
}
