/*
 * Builds the in-game calendar from stage progress, using the month lengths of a fixed reference
 * year. Every game day from 1 to ConfigGame.finalDay becomes an ItemDayInfo with its type, day of
 * month, boss flag and clear-icon flag. A month view takes that month's slice, pads it with blank
 * cells to 42 entries and hands it to CalendarUIcontroller together with the ticket and
 * time-machine state. InitCalendar must run before the other methods, since it creates dayList and
 * days.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CalendarManager : Singleton<CalendarManager>
{
    private List<ItemDayInfo> dayList;
    private StageInfo stageInfo;

    private int[] days;				    // 1년동안의 월별 날짜 수
    private int thisYear;				// 달력 기준 년도
    public int thisMonth;				// 현재 월
    public int controlMonth;			// 현재 월 관련 동작 중 월 (달력 월 동작 처리 중 월)
    public int currentDay;		        // 오늘 날짜
    /// <summary>
    /// The furthest day, copied from StageController; together with currentDay it decides each
    /// day's type and clear icon.
    /// </summary>
    public int highestDay;		

    public CalendarUIcontroller uiCompo;    //	달력의 UI 처리를 해줄 컴포넌트
    public ClearTicketDialog clearDialog;   //  퀵 소탕권 컴포넌트
    public Player player;                   //  플레이어 컴포넌트

    private StageController _stageController;
    /// <summary>
    /// Scratch fields shared by GetDayToMonthDay, GetMonth and GetMonthList; each method resets
    /// them before use.
    /// </summary>
    int dayInMonth = 0;
    int sumDay = 0;
    /// <summary>
    /// The number of blank cells placed before day 1 in each month's grid, indexed by month-1.
    /// </summary>
    int[] blnkArr = new int[] { 5, 1, 1, 4, 6, 2, 4, 0, 3, 5, 1, 3 };

    public void InitCalendar()
    {
        dayList = new List<ItemDayInfo>();
        _stageController = Singleton<StageController>.GetInstance;
        stageInfo = _stageController._stageInfo;
        uiCompo = GetComponent<CalendarUIcontroller>();
        player = Singleton<Player>.GetInstance;
        thisYear = 2055;
        // days must exist before UpdateCalendarInfo, which converts day numbers through it.
        MakeDaysArray(thisYear);
        UpdateCalendarInfo();
    }

    public void UpdateCalendarInfo()
    {
        currentDay = _stageController.currentDay;
        highestDay = _stageController.highestDay;
        GetMonth(currentDay);
        controlMonth = thisMonth;
        // dayList is rebuilt before the UI update because GetMonthList slices it.
        UpdateDayList();
        UpdateCalendarUI(thisMonth);
    }

    private void UpdateDayList()
    {
        dayList.Clear();
        for (int i = 1; i <= ConfigGame.finalDay; i++)
        {
            ItemDayInfo item;
            item = new ItemDayInfo();
            item.dayType = GetDayType(i);
            item.day = GetDayToMonthDay(i);
            item.sumDay = i;
            item.isBoss = stageInfo.GetIsBossStae(i);
            item.isShowClearIcon = IsShowClearIcon(i);
			
            dayList.Add(item);
        }
    }

    private en_dayType GetDayType(int day)
    {
        // Checks run in order: every 15th day and the final day are wareDay, and the event day is
        // eventDay, whatever the player's progress.
        if (day % 15 == 0 || day == ConfigGame.finalDay)
        {
            return en_dayType.wareDay;
        }
        else if (day == ConfigGame.eventDay)
        {
            return en_dayType.eventDay;
        }
        else
        {
            // Example with currentDay 20, highestDay 25 and neither being the event day: day 12 is
            // clearDay, 20 is today, 22 is unClearday, 25 is highestDay and 26 is lockDay, while
            // 15 and 30 stay wareDay.
            if (day < currentDay)
            {
                return en_dayType.clearDay;
            }
            else if (day == currentDay)
            {
                return en_dayType.today;
            }
            else if (day > currentDay && highestDay > day)
            {
                return en_dayType.unClearday;
            }
            else if (day == highestDay)
            {
                return en_dayType.highestDay;
            }
            else if (day > highestDay)
            {
                return en_dayType.lockDay;
            }
            else
                return en_dayType.lockDay;
        }
    }

    private int GetDayToMonthDay(int day)
    {
        dayInMonth = 1;
        sumDay = 0;
        for (int i = 0; i < days.Length; i++)
        {
            // Converts day of year to day of month: day 40 with a 31-day January gives 40-31 = 9.
            // Past the year's end it returns the day minus the first eleven months.
            dayInMonth = day - sumDay;
            if (day <= (sumDay += days[i])) { break; }
        }

        return dayInMonth;
    }

    private bool IsShowClearIcon(int day)
    {
        // The icon shows for days from currentDay up to, but not including, highestDay.
        if (day < highestDay && day >= currentDay)
        {
            return true;
        }
        return false;
    }
    
    private void GetMonth(int day)
    {
        thisMonth = 1;
        sumDay = 0;
        for (int i = 0; i < days.Length; i++)
        {
            // Day 40 with a 31-day January stops in the second pass with thisMonth 2; a day past
            // the year's end leaves thisMonth at 13.
            if (day <= (sumDay += days[i]))
            {
                break;
            }
            thisMonth++;
        }
    }

    private void MakeDaysArray(int year)
    {
        days = new int[12];
        for (int i = 1; i <= days.Length; i++)
        {
            // DateTime.DaysInMonth takes a 1-based month, hence i-1 for the 0-based array.
            days[i - 1] = DateTime.DaysInMonth(year, i);
        }
    }

    public void UpdateCalendarUI(int month)
    {
        uiCompo.SetUIMonth(month);                                          // ui에 현재 월을 전달
        uiCompo.SetSumDay(currentDay);                             // ui에 오늘 날짜 전달
        uiCompo.SetTimeTravelItemNum();                                     // ui에 타임머신 갯수 전달
        uiCompo.SetCalendarUI(GetMonthList(month));                         // ui에 현재 월의 날짜들 전달
        controlMonth = month;                                               // 현재 월 관련 동작 중 월에 전달받은 월 할당
        uiCompo.SetTimeMachineUI();                                         // 타임머신 관련 ui 갱신
        // Passes the ticket count and the number of days between today and the furthest day.
        uiCompo.SetClearTicketUI(player.clearTicket.ToIntString(), _stageController.highestDay - _stageController.currentDay);            // 도전권 관련 ui 갱신
    }

    private List<ItemDayInfo> GetMonthList(int month)
    {
        List<ItemDayInfo> monthList = new List<ItemDayInfo>();
        ItemDayInfo blnkObj;
        blnkObj = new ItemDayInfo();
        blnkObj.dayType = en_dayType.blankDay;
        blnkObj.day = 0;
        blnkObj.isBoss = false;
        blnkObj.isShowClearIcon = false;

        // The same blnkObj instance fills every blank cell.
        for (int i = 0; i < blnkArr[month - 1]; i++)
        {
            monthList.Add(blnkObj);
        }

        int start = 0;
        sumDay = 0;
        // start ends as the sum of the months before this one, which is the dayList index of this
        // month's day 1, since dayList[0] is day 1.
        for (int i = 0; i < month; i++)
        {
            start = sumDay;
            sumDay += days[i];
        }
                         
        for (int i = 0; i < days[month - 1]; i++)
            monthList.Add(dayList[start + i]);
        do
        {
            // Pads with blank cells until the list holds exactly 42 entries.
            monthList.Add(blnkObj);
        } while (monthList.Count != 42);

        return monthList;
    }

    public void Showcalendar()
    {
        // Once highestDay reaches the event day, every open sets the CouponPopup preference to 1.
        if (highestDay >= ConfigGame.eventDay)
        {
            PlayerPrefs.SetInt("CouponPopup", 1);
        }
        // Switches to the month view and hides the year view before refreshing.
        uiCompo.SetVisibleMonthView(true);
        uiCompo.SetVisibleYearView(false);
        UpdateCalendarInfo();
    }
}
