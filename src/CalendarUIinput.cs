/*
 * Turns calendar button clicks into calls on the CalendarManager on the same GameObject and on its
 * UI controller. isButtonOn records whether clear mode is active. While it is, day cells show
 * their clear icons and the diamond balance is displayed, and month paging reapplies that state
 * after redrawing. HideIcons is the one place that sets the flag back to false; the year-view
 * button and the clear-dialog confirmation both go through it.
 */
using UnityEngine;
using System;

public class CalendarUIinput : MonoBehaviour
{	
	public Color[] 					buttonColor;
	private CalendarManager			caledarMng; 
	private bool 					isButtonOn;

	void Awake()
	{
		caledarMng = GetComponent<CalendarManager>();
	}

	/// <summary>
	/// The month arrives as a string from the button and is parsed with Convert.ToInt32, so a
	/// non-numeric value throws FormatException. The month view is made visible before the redraw.
	/// </summary>
	public void OnClickMonth(string month)
	{
		caledarMng.uiCompo.SetVisibleMonthView(true);
		caledarMng.uiCompo.SetVisibleYearView(false);
		caledarMng.UpdateCalendarUI(Convert.ToInt32(month));
	}

	public void OnClickMini()
	{
		HideIcons();
		caledarMng.uiCompo.SetVisibleMonthView(false);
		caledarMng.uiCompo.SetVisibleYearView(true);
	}

	/// <summary>
	/// Paging stops at month 1. After UpdateCalendarUI rebuilds the cells, the icons are shown or
	/// hidden again so clear mode survives the page change.
	/// </summary>
	public void OnClickBeforeMonth()
	{
		if(caledarMng.controlMonth - 1 > 0)
		{
			caledarMng.UpdateCalendarUI(caledarMng.controlMonth - 1);

			if(isButtonOn)
			{
				ShowIcons();
			}
			else
			{
				HideIcons();
			}
		}
	}

	/// <summary>
	/// Paging stops at month 12 and reapplies clear mode the same way as going back.
	/// </summary>
	public void OnClickNextMonth()
	{
		if(caledarMng.controlMonth + 1 < 13)
		{
			caledarMng.UpdateCalendarUI(caledarMng.controlMonth + 1);

			if(isButtonOn)
			{
				ShowIcons();
			}
			else
			{
				HideIcons();
			}
		}
	}

	/// <summary>
	/// If clear mode is on, this first tries to toggle it off, then applies the same day and
	/// diamond checks as SetTimeMachineUI to choose between a notification and the time-travel
	/// dialog.
	/// </summary>
	public void OnClickTimeMachine()
	{
		if(isButtonOn)
		{
			OnClickClearTicket();
		}

		if(Singleton<StageController>.GetInstance.currentDay < ConfigGame.timetravelDay)
		{
			Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("TimeTravelLimit"));
		}
		else if(Singleton<StageController>.GetInstance.currentDay < Singleton<StageController>.GetInstance.highestDay)
		{
			Singleton<DialogManager>.GetInstance.EnabledTimeTravel();
		}
		else if(Convert.ToInt32(Singleton<Player>.GetInstance.diamond.ToIntString()) >= ConfigGame.timeTravelCost)
		{
			Singleton<DialogManager>.GetInstance.EnabledTimeTravel();
		}
		else
		{
			Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("diamond_fail"));
		}

	}

	/// <summary>
	/// The toggle is refused, with a notification, when the manager's current day equals its
	/// highest day.
	/// </summary>
	public void OnClickClearTicket()
	{
		if(ClearTicketValidation())
		{
			isButtonOn = !isButtonOn;
			if(isButtonOn)
			{
				ShowIcons();
			}
			else
			{
				HideIcons();
			}
		}
	}

	private bool ClearTicketValidation()
	{
		if(caledarMng.currentDay == caledarMng.highestDay)
		{
			Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("CleatTicketCancel"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// buttonColor entry 0 marks clear mode as active; HideIcons uses entry 2 when days can be
	/// replayed and entry 1 otherwise.
	/// </summary>
	private void ShowIcons()
	{
		caledarMng.uiCompo.SetVisibleClearIcon(true);
		caledarMng.uiCompo.clearButton.color = buttonColor[0];
		caledarMng.uiCompo.diaLabel.text = Singleton<Player>.GetInstance.diamond.ToIntString();
		caledarMng.uiCompo.diaLabel.gameObject.SetActive(true);
	}
	
	public void HideIcons()
	{
		caledarMng.uiCompo.SetVisibleClearIcon(false);
		if(Singleton<StageController>.GetInstance.currentDay < Singleton<StageController>.GetInstance.highestDay)
		{
			caledarMng.uiCompo.clearButton.color = buttonColor[2];
		}
		else
		{
			caledarMng.uiCompo.clearButton.color = buttonColor[1];
		}

		isButtonOn = false;
		caledarMng.uiCompo.diaLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Closes the dialog and leaves clear mode before starting the clear dialog's Use coroutine on
	/// this component.
	/// </summary>
	public void OnClickYes()
	{
		OnClickNo();
		HideIcons();
		StartCoroutine(caledarMng.clearDialog.Use());
	}

	public void OnClickNo()
	{
		caledarMng.uiCompo.clearDailog.SetActive(false);
	}

}
