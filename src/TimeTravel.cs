/*
 * Keeps the time-travel button in step with game progress. A coroutine, started on each enable,
 * checks the current day, the highest day and the diamond count once per second. From these it
 * sets the button's sprite, its enabled state, the gray overlays and the description key, then
 * refreshes the brain count label. Clicking the button freezes game time and hands control to the
 * dialog manager.
 */
using UnityEngine;
using System.Collections;
using BigNumbers;

public class TimeTravel : MonoBehaviour
{
	public UIButton component_button;
	public UISprite sp_button_sprite;
	public UISprite sp_button_new;
	
	public UILabel label_countBrain;
	public UILocalize timetravelDesc;
	
	public GameObject sp_icon_gray;
	public GameObject sp_background_gray;

	public bool isCanTimeTravel;

	private Player player;
	
	/// <summary>
	/// One wait object is shared by every pass of the loop. It counts scaled time, so it does not
	/// elapse while Time.timeScale is 0.
	/// </summary>
	private WaitForSeconds delay = new WaitForSeconds(1f);
	
    void Awake()
    {
		player = Player.GetInstance;
		
		isCanTimeTravel = false; 
    }
    
    void OnEnable()
    {
    	StartCoroutine(UpdateUI());
    }
    
    /// <summary>
    /// The branches are tested in order. Before timetravelDay the button is disabled and grayed.
    /// While behind the highest day reached, it is enabled whatever the diamond count. At the
    /// highest day it needs at least timeTravelCost diamonds. The last branch changes only the
    /// button and its sprite, so the overlays and description keep what the previous pass set.
    /// </summary>
    IEnumerator UpdateUI()
    {
    	while(true)
    	{
			// 타임 머신 X, X
			if(StageController.GetInstance.currentDay < ConfigGame.timetravelDay)
	    	{
	    		sp_icon_gray.SetActive(true);
		    	sp_background_gray.SetActive(true);
		    	component_button.enabled = false;
		    	sp_button_sprite.spriteName = "btn1";
		    	timetravelDesc.key = "timeTravelDescOff";
		    	// Toggling enabled makes UILocalize re-read its new key.
		    	timetravelDesc.enabled = false;
		    	timetravelDesc.enabled = true;
		    	if(sp_button_new != null)
		    	{
		    		sp_button_new.enabled = false;
		    	}
	    	}
	    	// 타임 머신 O, x
	    	else if(StageController.GetInstance.currentDay < StageController.GetInstance.highestDay)
	    	{
				sp_icon_gray.SetActive(false);
				sp_background_gray.SetActive(false);
				component_button.enabled = true;
				sp_button_sprite.spriteName = "btn2";
				timetravelDesc.key = "timeTravelDescOn";
				timetravelDesc.enabled = false;
		    	timetravelDesc.enabled = true;
		    	if(sp_button_new != null)
		    	{
		    		sp_button_new.enabled = true;
		    	}
	    	}
	    	// 타임 머신 O, O
	    	else if(Player.GetInstance.diamond >= ConfigGame.timeTravelCost)
	    	{
	    		sp_icon_gray.SetActive(false);
				sp_background_gray.SetActive(false);
				component_button.enabled = true;
				sp_button_sprite.spriteName = "btn2";
				timetravelDesc.key = "timeTravelDescOn";
				timetravelDesc.enabled = false;
		    	timetravelDesc.enabled = true;
		    	if(sp_button_new != null)
		    	{
		    		sp_button_new.enabled = true;
		    	}
	    	}
	    	else
	    	{
	    		component_button.enabled = false;
	    		sp_button_sprite.spriteName = "btn1";
	    	}
    		// Runs on every pass, whichever branch was taken.
    		label_countBrain.text = GameUtil.GetInstance.GetNumberFormat(player.TimeTravelZombieBrain());
    		yield return delay;
    	}
    }
    
	public void OnClickButtonEvent()
	{
		// Only allowed while playing (not after every gunner fell). Time is frozen before the dialog opens.
		if(Player.GetInstance.status == en_gameStatus.playing)
		{
			Time.timeScale = 0f;
			
			DialogManager.GetInstance.EnabledTimeTravel();
		}
	}
}
