using UnityEngine;
using System;

public class PostUtil : MonoBehaviour 
{
	/// <summary>
	/// currentTime holds today's date at 23:59:59. currentTimeDetail holds the full network time.
	/// </summary>
	DateTime currentTime = new DateTime();
	DateTime currentTimeDetail = new DateTime();


	//===========CurrentTime==============

	/// <summary>
	/// 현재 시간을 셋팅함.
	/// </summary>
	public void SetCurrentTime()
	{
		// The string round trip keeps only the date and sets 23:59:59, so 10:15 becomes 23:59:59
		// of the same day.
		currentTimeDetail = GameUtil.GetNetworkTime();
		//현재시간을 통화 표준시로 셋팅 초와 분은 제외함.
		currentTime = StringToDateTime(DateTimeToString(currentTimeDetail)); 
	}

	/// <summary>
	/// 현재 시간을 보냄.
	/// </summary>
	/// <returns>The current time.</returns>
	public DateTime GetCurrentTime()
	{
		return currentTime;
	}


	//===========Expire==================

	/// <summary>
	/// 아이템을 받을수 있는 만료시간를 보냄.
	/// 뒷 정보만 보냄.
	/// </summary>
	/// <returns>The expire string.</returns>
	/// <param name="expireDate">Expire date.</param>
	public string GetExpireString(string expireDate)
	{
		string expireString = string.Empty;
		DateTime expireDateTime = StringToDateTime(expireDate);
		// The remaining time is measured from the exact network time, not the rounded day.
		expireString = Localization.Get("ExpireDate") + TimeSpaneToString(GetRemainTime(expireDateTime));
		return expireString;
	}

	//===========Converter================

	public DateTime StringToDateTime(string dateTime)
	{
		// This expects "yyyy/MM/dd". Fewer than three parts, non-numbers or an invalid date throw.
		string[] dateSubtext = dateTime.Split('/');
		int[] dayArray = new int[dateSubtext.Length];
		for(int i = 0 ; i < dayArray.Length ; i++)
		{
			dayArray[i] = Convert.ToInt32(dateSubtext[i]);
		}
		return new DateTime(dayArray[0], dayArray[1], dayArray[2], 23, 59, 59); //foramt : yyyy, MM, dd, 23, 59, 59
	}

	public string DateTimeToString(DateTime datatime)
	{
		// Invariant culture keeps '/' as the separator that StringToDateTime splits on.
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:yyyy/MM/dd}",datatime);
	}

	public bool IsDayPassed(DateTime dt)
	{
		if(dt > currentTimeDetail)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 현재 네트워크 시간과 남은 만료시간에 차이를 구함.
	/// </summary>
	/// <returns>The remain time.</returns>
	/// <param name="dateTime">Date time.</param>
	public TimeSpan GetRemainTime(DateTime dateTime)
	{
		return dateTime - currentTimeDetail;
	}

	public string TimeSpaneToString(TimeSpan timeSpan)
	{
		// The text has the form [-][d.]hh:mm:ss. For example, "1.05:30:00" gives " 1Day 05Hours
		// 30Minute" with localized units. Seconds are dropped.
		string[] timeParts = timeSpan.ToString().Split(':');
		string[] dayAndHours = timeParts[0].Split('.');
		string remainDay = string.Empty;
		
		if(dayAndHours.Length>1)
		{
			remainDay = " " + dayAndHours[0] + Localization.Get("Day");
			timeParts[0] = dayAndHours[1];
		}
		return remainDay + " " +timeParts[0] + Localization.Get("Hours") + " " +timeParts[1] + Localization.Get("Minute");
	}
}
