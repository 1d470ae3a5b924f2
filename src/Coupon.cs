/*
 * Shows a coupon code split across four labels. The code is fetched from the server once, kept on
 * Player, and reused on later openings. Showing the dialog pauses the game by setting
 * Time.timeScale to 0. OK records a preference flag before DialogManager closes the coupon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

public class Coupon : Singleton<Coupon>
{
	public TweenScale bgScaleTweenr;
	
	public UILabel labelCode0;
	public UILabel labelCode1;
	public UILabel labelCode2;
	public UILabel labelCode3;
	
	public GameObject couponPanel;
	
	public void EnableCouponDialog()
	{
		if (Player.GetInstance.couponCode.Equals(string.Empty))
		{
			RequestCouponCode();
		}
		else
		{
			SetCouponCodeText(GetSplitCode(Player.GetInstance.couponCode));
			ShowCouponDialog();
		}
	}
	
	private void RequestCouponCode()
	{
		NetworkManager network = NetworkManager.GetInstance;
		Dictionary<string, string> postKeyValue = new Dictionary<string, string>();
		
		postKeyValue.Add("un", SystemInfo.deviceUniqueIdentifier);
		postKeyValue.Add("game_type", "1");
		
		// The reply arrives later through ResponseCouponCode, which fills and shows the dialog
		// only on success.
		network.POSTCooupon(network.COUPON_ADDRESS, postKeyValue, new NetworkManager.CouponCallback(ResponseCouponCode));
	}
	
	private void ResponseCouponCode(string result)
	{
		// No reply, or a response that is not a JSON object, makes the parsed reply null and counts as a failure.
		Dictionary<string, object> reply = Json.Deserialize(result) as Dictionary<string, object>;
		
		// A parsed reply without an "rs" key counts as success, and a missing "code" key leaves
		// the code empty.
		int iResult = (reply == null) ? -1 : 0;
		string sCode = string.Empty;
		
		if (reply != null && reply.ContainsKey("rs")) {
			iResult = Convert.ToInt32(reply ["rs"]);
		}
		
		if (reply != null && reply.ContainsKey("code")) {
			sCode = reply ["code"].ToString();
		}
		
		if (iResult == 0) {
			Player.GetInstance.couponCode = sCode;
			SetCouponCodeText(GetSplitCode(sCode));
			ShowCouponDialog();
		}
		else {
			SetCouponCode(string.Empty, string.Empty, string.Empty, string.Empty);
			DialogManager.GetInstance.NotificationMessage("Error");
		}
	}
	
	/// <summary>
	/// Cuts the code into four-character pieces, so a 16-character code gives four chunks for the
	/// four labels. The length must be a multiple of four, or Substring throws on the last piece.
	/// </summary>
	private List<string> GetSplitCode(string code)
	{
		int length = 4;
		
		List<string> chunks = new List<string>();
		
		for (int step = 0; step < code.Length; step+= length)
		{
			chunks.Add(code.Substring(step, length));
		}
		return chunks;
	}
	
	private void ShowCouponDialog()
	{
		Time.timeScale = 0f;
		couponPanel.SetActive(true);
		
		bgScaleTweenr.ResetToBeginning();
		bgScaleTweenr.PlayForward();
	}
	
	public void SetCouponCode(string cod0, string cod1, string cod2, string cod3)
	{
		labelCode0.text = cod0;
		labelCode1.text = cod1;
		labelCode2.text = cod2;
		labelCode3.text = cod3;
	}
	
	/// <summary>
	/// Needs at least four chunks; only the first four are shown.
	/// </summary>
	private void SetCouponCodeText(List<string> codeList)
	{
		SetCouponCode(codeList [0], codeList [1], codeList [2], codeList [3]);
	}
	
	public void OnClickOk()
	{
		PlayerPrefs.SetInt("CouponPopup", 1);
		DialogManager.GetInstance.DisableCoupon();
	}
	
	public void OnClickDv1()
	{
		Application.OpenURL("market://details?id=com.example.game");
	}
	
	public void OnClickDv2()
	{
		Application.OpenURL("market://details?id=com.example.games.sample");
	}
}
