/*
 * Singleton that signs in to PlayFab on Start, using the device's unique identifier as a custom ID
 * and creating the account if needed. It then loads title data and parses it as JSON into
 * loginInfoDict. A failed login calls Login again right away. isLogedIn turns true before the
 * title data arrives, so after LoginWait finishes the getters may still find no data and return 0
 * or null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PlayFab;
using PlayFab.ClientModels;
using MiniJSON;

public class PlayFabZombieServer : Singleton<PlayFabZombieServer>
{
	private bool isLogedIn;
	
	private Dictionary<string, object> loginInfoDict;
	
	private readonly string titleId = "YOUR_PLAYFAB_TITLE_ID";

	// Use this for initialization
	void Start ()
	{
		isLogedIn = false;
		PlayFabSettings.TitleId = titleId;
		Login();
	}
	
	public void Login()
	{
		var request = new LoginWithCustomIDRequest
		{
			TitleId = titleId,
			CreateAccount = true,
			CustomId = SystemInfo.deviceUniqueIdentifier
		};
		
		PlayFabClientAPI.LoginWithCustomID(request, OnLoginResult, OnLoginFail);
	}
	
	public bool GetisLogedIn()
	{
		return isLogedIn;
	}
	
	private void OnLoginResult(LoginResult result)
	{
		isLogedIn = true;
		ClientGetTitleData();
	}
	
	private void OnLoginFail(PlayFabError error)
	{
		isLogedIn = false;
		Login();
	}
	
	public void ClientGetTitleData()
	{
		var request = new GetTitleDataRequest();
		
		PlayFabClientAPI.GetTitleData(request, 
			(GetTitleDataResult result) => 
			{
				// Each entry overwrites loginInfoDict, so only the last entry's parsed object is
				// kept. A value that is not a JSON object leaves it null.
				foreach(KeyValuePair<string, string> kv in result.Data)
				{
					loginInfoDict =  Json.Deserialize(kv.Value) as Dictionary<string, object>;				
				}
			}, 
			(PlayFabError error) =>
			{
			}
		);
	}
	
	/// <summary>
	/// Coroutine that finishes at the first one-second check after isLogedIn is true. It never ends
	/// while logins keep failing.
	/// </summary>
	public IEnumerator LoginWait()
	{
		WaitForSeconds waitTime = new WaitForSeconds(1.0f);
		
		while(true)
		{
			if(isLogedIn)
			{
				break;
			}
			yield return waitTime;
		}
	}
	
	public int GetServerVersion()
	{
		if(loginInfoDict != null)
		{
			return System.Convert.ToInt32(loginInfoDict["ver"]);
		}
		return 0;
	}
	
	public List<object> GetNoticeInfo()
	{
		if(loginInfoDict != null)
		{
			return (List<object>)loginInfoDict["notice"];
		}
		return null;
	}
	
	public List<object> GetPostInfo()
	{
		if(loginInfoDict!= null)
		{
			return  (List<object>)loginInfoDict["post"];
		}
		return null;
	}
}
