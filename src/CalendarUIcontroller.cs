/*
 * Drives the calendar's display widgets: the month and day labels, the time-machine and clear
 * buttons, the grid of day cells and the twelve-month year view. Input handlers reach it through
 * the calendar manager and call its show, hide and refresh methods. SetCalendarUI pushes a list of
 * day records into the ItemDay cells under gridDay in child order. Button tints come from
 * buttonColor, indexed through the private off/on enum. The year view builds its sprite and label
 * caches lazily the first time it is shown, then highlights the manager's current month every time
 * it appears.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CalendarUIcontroller : MonoBehaviour
{
	/// <summary>
	/// Cast to int to index buttonColor, so off reads entry 0 and on reads entry 1.
	/// </summary>
	private enum en_button
	{
		off,
		on
	}
	public GameObject				yearUI;
	public GameObject 				monthUI;
	public GameObject				clearDailog;
	public UILabel					monthLabel;
	public UILabel 					monthTextLabel;
	public UILabel					currentDay;
	public UILabel					clearTicketCount;
	public UIGrid					gridDay;
	public UIGrid 					gridMonth;
	public TweenAlpha				eventText;
	public Transform				wareTooltip;
	public TweenAlpha				wareTooltipAlpha;
	public UISprite 				timeMachineIcon;
	public UISprite 				timeMachineButton;
	public UILabel					zBrainCount, zCardCount;
	public UISprite                 clearIcon, clearButton;
	public UILabel					label_ClearTicketCount;
	public UILabel 					diaLabel;
	public Color[] 					buttonColor;
	/// <summary>
	/// Taken from the CalendarManager singleton in Awake; it supplies thisMonth, currentDay and
	/// player for the day grid and the year view.
	/// </summary>
	private CalendarManager			caledarMng;

	/// <summary>
	/// Indexed by month minus one, so SetUIMonth expects a month from 1 to 12.
	/// </summary>
	private string[] monthStr = {
		"January",
		"February",
		"March",
		"April",
		"May",
		"June",
		"July",
		"August",
		"September",
		"October",
		"November",
		"December"};

	/// <summary>
	/// Stays null until the year view is first shown; SetUIBigCalendar treats null here as the
	/// signal to fill all three caches.
	/// </summary>
	private	UISprite[] 			bgArr;	
	private UILabel[] 			monthNum;	
	private UILabel[] 			monthTxt;	
	
	Color32						white;
	Color32						gray;
	Color32						yellow;
	
	void Awake()
	{
		caledarMng = Singleton<CalendarManager>.GetInstance;
		white = new Color32(255, 255, 255, 255);
		gray = new Color32(106, 96, 123, 255);
		yellow = new Color32(255, 237, 114, 255);

	}

	/// <summary>
	/// Uses the same three-way test as OnClickTimeMachine. Before timetravelDay the button is off.
	/// While the current day is below highestDay it is on. At the highest day it is on only if the
	/// diamond balance, parsed to int, covers timeTravelCost. For example, currentDay 10,
	/// highestDay 10, cost 50 and 40 diamonds gives the off sprite.
	/// </summary>
	public void SetTimeMachineUI()
	{ 
		if(Singleton<StageController>.GetInstance.currentDay < ConfigGame.timetravelDay)
		{
			timeMachineIcon.spriteName = "icon_time_machine3";
			timeMachineButton.color = buttonColor[(int)en_button.off];
		}
		else if(Singleton<StageController>.GetInstance.currentDay < Singleton<StageController>.GetInstance.highestDay)
		{
			timeMachineIcon.spriteName = "icon_time_machine2";
			timeMachineButton.color = buttonColor[(int)en_button.on];
		}
		else if(Convert.ToInt32(Singleton<Player>.GetInstance.diamond.ToIntString()) >= ConfigGame.timeTravelCost)
		{
			timeMachineIcon.spriteName = "icon_time_machine2";
			timeMachineButton.color = buttonColor[(int)en_button.on];
		}
		else
		{
			timeMachineIcon.spriteName = "icon_time_machine3";
			timeMachineButton.color = buttonColor[(int)en_button.off];
		}
	}

	/// <summary>
	/// A month of 3 shows "3" and "March"; 0 or 13 falls outside monthStr and throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void SetUIMonth(int month)
	{
		monthLabel.text = month.ToString();
		monthTextLabel.text = monthStr[month - 1];
	}

	public void SetSumDay(int day)
	{
		currentDay.text = "- DAY " + day +" -"; 
	}
	
	public void SetTimeTravelItemNum()
	{
		zBrainCount.text = "x " + Singleton<GameUtil>.GetInstance.GetNumberFormat(Singleton<Player>.GetInstance.TimeTravelZombieBrain());
		zCardCount.text = "x " + Singleton<Player>.GetInstance.TimeTravelClearTicket().ToString();
	}

	/// <summary>
	/// buttonNeedTicketCount is not read; the button shows as enabled only while the current day is
	/// behind the highest day.
	/// </summary>
	public void SetClearTicketUI(string totalTicketCount, int buttonNeedTicketCount)
	{
		clearTicketCount.text = totalTicketCount;
		if(Singleton<StageController>.GetInstance.currentDay < Singleton<StageController>.GetInstance.highestDay)
		{
			clearIcon.spriteName = "icon_bomb";
			clearButton.color = buttonColor[(int)en_button.on];
		}
		else
		{
			clearIcon.spriteName = "icon_bomb_2";
			clearButton.color = buttonColor[(int)en_button.off];
		}	
	}

	
	/// <summary>
	/// Cells are matched to records by position, so list entry i drives the i-th ItemDay found
	/// under gridDay. An empty grid returns without touching anything.
	/// </summary>
	public void SetCalendarUI(List<ItemDayInfo> list)
	{
		ItemDay[] itemDay = gridDay.GetComponentsInChildren<ItemDay>();

		if(itemDay.Length == 0)
		{
			return;
		}
		
		for(int i = 0; i < list.Count; i++)
		{
			itemDay[i].SetDayInfo(list[i].dayType, list[i].day, list[i].sumDay, list[i].isBoss, list[i].isShowClearIcon);
			itemDay[i].SetDayUI();
		}
	}
	
	/// <summary>
	/// When showing, each cell picks its own sprite from the manager's current day and clear-ticket
	/// count. When hiding, every icon is simply disabled and the cells keep their isShowClearIcon
	/// flags.
	/// </summary>
	public void SetVisibleClearIcon(bool visible)
	{
		ItemDay[] itemDay = gridDay.GetComponentsInChildren<ItemDay>();
		
		if(visible) 
		{
			for(int i = 0; i < itemDay.Length; i++)
			{
				itemDay[i].ShowClearIcon(caledarMng.currentDay, caledarMng.player.clearTicket);
			}
		}
		else 
		{
			for(int i = 0; i < itemDay.Length; i++)
			{
				itemDay[i].clearIcon.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Returns true as soon as any cell was flagged by its last SetDayInfo, whether or not its icon
	/// is currently enabled.
	/// </summary>
	public bool HasClearTicketDay()
	{
		ItemDay[] itemDay = gridDay.GetComponentsInChildren<ItemDay>();
		bool hasClearTicketDay = false;
		
		for(int i = 0; i < itemDay.Length; i++)
		{
			if(itemDay[i].GetisShowClearIcon())
			{
				hasClearTicketDay = true; 
				break;
			}
		}
		
		return hasClearTicketDay;
	}

	/// <summary>
	/// Each time the year view is shown its highlighting is refreshed; hiding only deactivates it.
	/// </summary>
	public void SetVisibleYearView(bool visible)
	{
		yearUI.SetActive(visible);
		if(visible == true)
		{
			SetUIBigCalendar();
		}
	}

	public void SetVisibleMonthView(bool visible)
	{
		monthUI.SetActive(visible);

	}

	/// <summary>
	/// The first call caches the month sprites, plus the first two children of each month entry as
	/// its number and name labels. Every call then resets all months to the dim sprite with gray
	/// text. After that, the manager's thisMonth gets the bright sprite, a yellow number and a
	/// white name; for example, thisMonth 4 highlights index 3.
	/// </summary>
	private void SetUIBigCalendar()
	{
		if(bgArr == null)
		{
			bgArr = gridMonth.GetComponentsInChildren<UISprite>();
			monthNum = new UILabel[12];
			monthTxt = new UILabel[12];
			
			for(int i = 0; i < gridMonth.transform.childCount; i++)
			{
				monthNum[i] = gridMonth.transform.GetChild(i).GetChild(0).GetComponent<UILabel>();
				monthTxt[i] = gridMonth.transform.GetChild(i).GetChild(1).GetComponent<UILabel>();
			}
		}
		
		for(int i = 0; i < bgArr.Length; i++)
		{
			bgArr[i].spriteName = "month_calendar2";
			monthNum[i].color = gray;
			monthTxt[i].color = gray;
		}
		
		bgArr[caledarMng.thisMonth - 1].spriteName = "month_calendar1";
		monthNum[caledarMng.thisMonth - 1].color = yellow;
		monthTxt[caledarMng.thisMonth - 1].color = white;

		
	}

}
