/*
 * Singleton component that checks reachability with a ping and sends form POST requests, passing
 * the response text to callbacks. CheckConnection is a coroutine that polls its Ping once per
 * second and sets internetConnection when the ping finishes. After a timeout it warns the user and
 * retries, so it ends only once some ping completes. POST and POSTCooupon copy every dictionary
 * pair into a WWWForm and wait on the request in a coroutine. They differ only in how an error
 * reaches the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetworkManager : Singleton<NetworkManager>
{
	/// <summary>
	/// Written only by CheckConnection, and stays false from its start until a ping finishes.
	/// </summary>
	[ReadOnly]
	public bool internetConnection;
	public delegate void Callback(string result, string sku);
	
	// Server and ping addresses come from the settings ZOMBIE_SERVER_HOST (host:port) and ZOMBIE_PING_HOST; unset keeps the named ones.
	static readonly string SERVER_HOST = System.Environment.GetEnvironmentVariable("ZOMBIE_SERVER_HOST");
	static readonly string PING_ADDRESS = System.Environment.GetEnvironmentVariable("ZOMBIE_PING_HOST") ?? "8.8.8.8";
	/// <summary>
	/// A set ZOMBIE_SERVER_HOST replaces the host and port in both URLs. Otherwise each URL keeps
	/// its own default host.
	/// </summary>
	public readonly string IAP_ADDRESS = "http://" + (SERVER_HOST ?? "dev.game-server.example:20080") + "/zombie_server/chk_payment.php";
	public readonly string COUPON_ADDRESS = "http://" + (SERVER_HOST ?? "account.game-account.example:8080") + "/libraries/get_game_event_code.php";
	
	public IEnumerator CheckConnection()
	{
		float startTime = Time.realtimeSinceStartup;
		Ping ping = new Ping(PING_ADDRESS);
		internetConnection = false;
		
		WaitForSeconds waitSec = new WaitForSeconds(1.0f);
		
		while (true)
		{
			if(ping.isDone)
			{
				internetConnection = true;
				yield break;
			}
			if(Time.realtimeSinceStartup - startTime > 4.0f)
			{
				internetConnection = false;
				Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("failedConnection"));
				ping = new Ping(PING_ADDRESS);
				startTime = Time.realtimeSinceStartup;
			}
			// Checks happen in 1-second steps, so a timeout is noticed between about 4 and 5
			// seconds after the ping starts.
			yield return waitSec;
		}
	}
	
	/// <summary>
	/// sku is not sent to the server. It is handed back unchanged alongside the response text.
	/// </summary>
	public void POST(string url, Dictionary<string, string> postKeyValue, Callback callback, string sku)
	{
		WWWForm form = new WWWForm();
		
		foreach (KeyValuePair<string,string> key in postKeyValue) {
			form.AddField(key.Key, key.Value);
		}		
		StartCoroutine(WaitForRequest(new WWW(url, form), callback, sku) );		
	}
	
	private IEnumerator WaitForRequest(WWW www, Callback callback, string sku)
	{
		yield return www;
		
		if (www.error == null)
		{
			callback(www.text, sku);
		}
	}
	
	public delegate void CouponCallback(string result);
	
	public void POSTCooupon(string url, Dictionary<string, string> postKeyValue, CouponCallback callback)
	{
		WWWForm form = new WWWForm();
		
		foreach (KeyValuePair<string,string> key in postKeyValue) {
			form.AddField(key.Key, key.Value);
		}		
		StartCoroutine(WaitForCouponRequest(new WWW(url, form), callback) );		
	}
	
	private IEnumerator WaitForCouponRequest(WWW www, CouponCallback callback)
	{
		yield return www;
		
		if (www.error == null)
		{
			callback(www.text);
		}
		else
		{
			// Unlike WaitForRequest, this reports a failed request to the callback as a null
			// result.
			callback(null);
		}
	}
}
