/*
 * Represents one calendar cell. SetDayInfo stores its day record, then SetDayUI maps dayType to a
 * label color, icon and background. In clear mode the controller calls ShowClearIcon. Clicking
 * that icon works out how many tickets and diamonds clearing up to this day costs and fills the
 * manager's clear dialog. Press and click handlers show the event text, a ware tooltip or the
 * coupon dialog for event and ware days.
 */
using UnityEngine;
using System;

public class ItemDay : MonoBehaviour
{
	[SerializeField]
	private UILabel 				date;
	[SerializeField]
	private UISprite 				dayIcon;
	[SerializeField]
	private UISprite 				bossIcon;
	[SerializeField]
	private UISprite 				dayBG;
	[SerializeField]
	public UISprite					clearIcon;
	[SerializeField]
	private UISprite 				frame;
	[SerializeField]
	private UILabel 				heightDay;
	
	/// <summary>
	/// Cached by SetDayInfo. sumDay is compared with the stage's current day, while day is only the
	/// number shown on the label.
	/// </summary>
	private en_dayType 				dayType;
	private int 					day;
	private int 					sumDay;
	private bool 					isBoss;
	private bool					isShowClearIcon;
	
	Color32 						white;
	Color32 						gray;
	Color32 						yellow;
	
	CalendarManager 				calendarMng;

	void Awake()
	{
		calendarMng = Singleton<CalendarManager>.GetInstance;
	}
	
	/// <summary>
	/// The colors are also set here, so they hold real values only after this call; SetDayUI must
	/// come after it.
	/// </summary>
	public void SetDayInfo(en_dayType dayType, int day, int sumDay, bool isBoss, bool isShowClearIcon)
	{
		this.dayType = dayType;
		this.day = day;
		this.sumDay = sumDay;
		this.isBoss = isBoss;
		this.isShowClearIcon = isShowClearIcon;
		
		white = new Color32(255, 255, 255, 255);
		gray = new Color32(106, 96, 123, 255);
		yellow = new Color32(255, 246, 0, 255);
	}
	
	public bool GetisShowClearIcon()
	{
		return isShowClearIcon;
	}
	
	/// <summary>
	/// Resets the boss icon, frame and highest-day label first so a reused cell carries nothing
	/// over from its previous day. An unknown type falls back to the same look as blankDay.
	/// </summary>
	public void SetDayUI()
	{
		SetBossIcon();		
		SetVisibleFrame(false);
		SetVisibleHeightDay(false);
		
		switch(dayType)
		{
		case en_dayType.clearDay:
			{
				SetDayLabel(white);
				SetDayIcon("txt_clear");
				SetBG("calendar_box1");
			}
			break;
		case en_dayType.today:
			{
				SetDayLabel(white);
				SetDayIcon("icon_location");
				SetVisibleFrame(true);
				SetBG("calendar_box1");
			}
			break;
		case en_dayType.unClearday:
			{
				SetDayLabel(gray);
				SetDayIcon(string.Empty);
				SetBG("calendar_box1");
			}
			break;
		case en_dayType.highestDay:
			{
				SetDayLabel(white);
				SetDayIcon(string.Empty);
				SetBG("btn4");
				SetVisibleHeightDay(true);
			}
			break;
		case en_dayType.lockDay:
			{
				SetDayLabel(gray);
				SetDayIcon("calendar_lock");
				SetBG("calendar_box2");
			}
			break;
		case en_dayType.blankDay:
			{
				SetDayLabel(gray);
				SetDayIcon(string.Empty);
				SetBG("calendar_box2");
			}
			break;
		case en_dayType.eventDay:
			{
				SetDayLabel(yellow);
				SetDayIcon(string.Empty);
				SetBG("calendar_event_box1");
			}
			break;
		case en_dayType.wareDay:
			{
				SetDayLabel(white);
				SetDayIcon(string.Empty);
				SetBG("calendar_event_box2");
			}
			break;
		default:
			{
				SetDayLabel(gray);
				SetDayIcon(string.Empty);
				SetBG("calendar_box2");
			}
			break;
		}
	}

	private void SetDayLabel(Color32 color)
	{
		// A day of 0 leaves the label blank, but the color is still applied.
		if(day == 0)
		{
			date.text = string.Empty;
		}
		else
		{
			date.text = day.ToString();
		}
		date.color = color;
	}

	/// <summary>
	/// The icon is forced to 88 by 88 after every sprite change.
	/// </summary>
	private void SetDayIcon(string spriteName)
	{
		dayIcon.spriteName = spriteName; 
		dayIcon.width = 88;
		dayIcon.height = 88;
	}

	private void SetBG(string spriteName)
	{
		dayBG.spriteName = spriteName;
	}

	private void SetBossIcon()
	{
		bossIcon.enabled = isBoss;
	}

	/// <summary>
	/// Cells reachable with tickets alone get the sweep sprite and the others get the diamond
	/// sprite, using the test sumDay &lt;= currentDay + tickets - 1. For example, currentDay 10
	/// with 3 tickets covers days 10 to 12, so day 13 shows the diamond.
	/// </summary>
	public void ShowClearIcon(int currentDay, BigNumbers.BigNumber clearTicketCount)
	{		
		if(isShowClearIcon)
		{
			if((BigNumbers.BigNumber)(long)sumDay <= ((BigNumbers.BigNumber)(long)currentDay + clearTicketCount - 1L))
			{
				clearIcon.spriteName = "icon_sweep";
			}
			else
			{
				clearIcon.spriteName = "icon_diamond";
			}
		}
		clearIcon.enabled = isShowClearIcon;
	}

	private void SetVisibleFrame(bool visible)
	{
		frame.enabled = visible;
	}

	private void SetVisibleHeightDay(bool visible)
	{
		heightDay.enabled = visible;
	}

	/// <summary>
	/// Acts only when the cell was flagged and its icon is currently enabled.
	/// </summary>
	public void OnClickDay()
	{
		
		if(!isShowClearIcon)
		{
			return;
		}
		
		if(!clearIcon.enabled)
		{
			return;
		}		
		
		int clearTicketCount = Convert.ToInt32(calendarMng.player.clearTicket.ToIntString());
		// Clearing runs from the current stage day through this day inclusive, so sumDay 14 from
		// day 10 needs 5. Tickets are spent first and the shortfall is paid in diamonds: with 3
		// tickets, useTicketCount is 3 and useDiaCount is 2.
		int needTicketCount = (sumDay - Singleton<StageController>.GetInstance.currentDay) + 1;
		int useTicketCount = 0;
		int useDiaCount = 0;
		
		if(clearTicketCount >= needTicketCount)
		{
			useTicketCount = needTicketCount;
		}
		else
		{
			useTicketCount = clearTicketCount;
			useDiaCount = needTicketCount - clearTicketCount;
		}
		
		// Icons for zero amounts are hidden, and the grid is repositioned at the end so the
		// remaining icons close up.
		if(useTicketCount == 0)
			calendarMng.clearDialog.clearIcon.SetActive(false);
		else
		{
			calendarMng.clearDialog.clearIcon.SetActive(true);
			calendarMng.clearDialog.boomCount.text = useTicketCount.ToString();
		}
		calendarMng.clearDialog.useBoomCount = useTicketCount;
		calendarMng.clearDialog.useDiaCount = useDiaCount;

		if(useDiaCount == 0)
			calendarMng.clearDialog.diaIcon.SetActive(false);
		else
		{
			calendarMng.clearDialog.diaIcon.SetActive(true);
			calendarMng.clearDialog.diaCount.text = useDiaCount.ToString();
		}

		calendarMng.uiCompo.clearDailog.SetActive(true);
		calendarMng.clearDialog.gridIcons.repositionNow = true;
	}
	

	/// <summary>
	/// On event days the event text shows while the cell is held, unless the CouponPopup preference
	/// is 1; in that case OnClick opens the coupon instead. On ware days a tooltip appears whose
	/// text depends on whether sumDay is at or below the player's lastGetCompensationDay.
	/// </summary>
	private void OnPress(bool isDown)
	{
		if(dayType == en_dayType.eventDay)
		{
			if(PlayerPrefs.GetInt("CouponPopup")== 1)
				return;
			
			if(isDown)
			{
				calendarMng.uiCompo.eventText.PlayForward();
			}
			else
			{
				calendarMng.uiCompo.eventText.PlayReverse();
			}
		}
		else if(dayType == en_dayType.wareDay)
		{
			if(isDown)
			{
				SetTooltipPosition();
				if(sumDay <= Singleton<Player>.GetInstance.lastGetCompensationDay)
					calendarMng.uiCompo.wareTooltip.GetComponent<UILabel>().text = Localization.Get("alreadyZombieWare");
				else
					calendarMng.uiCompo.wareTooltip.GetComponent<UILabel>().text = Localization.Get("clearGetZombieWare");
				calendarMng.uiCompo.wareTooltipAlpha.PlayForward();
			}
			else
			{
				calendarMng.uiCompo.wareTooltipAlpha.PlayReverse();
			}
		}

	}

	/// <summary>
	/// Ignored while the clear icon is showing, so clear mode takes priority over the coupon.
	/// </summary>
	private void OnClick()
	{
		if(clearIcon.enabled)
			return;
		
		if(dayType != en_dayType.eventDay)
			return;
		if(PlayerPrefs.GetInt("CouponPopup") == 1)
		{
			Singleton<DialogManager>.GetInstance.DisableCalender();
			Singleton<DialogManager>.GetInstance.EnableCoupon();
		}
	}

	/// <summary>
	/// Places the tooltip 90 units above the cell and clamps its x to between -200 and 200. When
	/// the clamp applies, child 1 shifts 75 toward that side. For example, a cell at x -260 puts
	/// the tooltip at -200 and the child at -75.
	/// </summary>
	void SetTooltipPosition()
	{
		Vector3 parentPos = transform.parent.localPosition + transform.localPosition + Vector3.up * 90;
		Vector3 arrowPos = calendarMng.uiCompo.wareTooltip.GetChild(1).localPosition;
		calendarMng.uiCompo.wareTooltip.GetChild(1).localPosition = new Vector3( 0, arrowPos.y, 0);
		
		if(parentPos.x < -200)
		{
			calendarMng.uiCompo.wareTooltip.GetChild(1).localPosition = new Vector3(-75, arrowPos.y, 0);
		}
		else if(parentPos.x > 200)
		{
			calendarMng.uiCompo.wareTooltip.GetChild(1).localPosition = new Vector3(75, arrowPos.y, 0);
		}
		
		parentPos = new Vector3(Mathf.Clamp(parentPos.x, -200, 200) , parentPos.y, 0);
		calendarMng.uiCompo.wareTooltip.localPosition = parentPos;
	}
}
