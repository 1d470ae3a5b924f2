/*
 * A single mailbox row: SetValue copies one post dictionary into fields and fills the labels and
 * icon. OnClickGetButton claims the row. It first records the id through PostManager and then
 * credits the Player according to the post type. It then plays the tweens and, after 0.7 real
 * seconds, asks the grid to reposition and destroys the row. SetUI reads postMng, which Awake
 * caches, so Awake has to run before SetValue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using BigNumbers;

public class ItemPost : MonoBehaviour 
{
	//Type define
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UILabel expireLabel;

	public UISprite iconSprite;
	public UISprite iconBG;
	public UILabel countLabel;

	public BoxCollider col;
	public TweenPosition tweenPos;
	public TweenAlpha tweenAlpha;

	int id;
	bool isDaily;
	en_postType postType;
	/// <summary>
	/// The reward amount handed unchanged to every Player.Add call in AddItem.
	/// </summary>
	BigNumber count;
	string title;
	string message;
	string startDay;
	string expireDay;

	//Refence define
	PostManager postMng;
	Player player;

	void Awake () 
	{
		postMng = PostManager.GetInstance;
		player = Player.GetInstance;
	}

	public void SetValue(Dictionary<string, object> postInfo)
	{
		// Every key read here must exist, or the indexer throws KeyNotFoundException.
		id = Convert.ToInt32(postInfo["id"]);
		isDaily = Convert.ToBoolean(postInfo["isDaily"]);
		// A postType string that names no en_postType member makes Enum.Parse throw.
		postType = (en_postType)Enum.Parse(typeof(en_postType), postInfo["postType"].ToString());
		// The amount is taken through its string form, so the row accepts it whatever numeric type
		// the dictionary holds.
		count = (BigNumber)postInfo["count"].ToString();
		title = postInfo["title"].ToString();
		message = postInfo["message"].ToString();
		startDay = postInfo["startDay"].ToString();
		expireDay = postInfo["expireDay"].ToString();

		SetUI();
	}

	public void SetUI()
	{
		titleLabel.text = title;
		messageLabel.text = message;
		// The remaining time is measured from the network time captured at PostUtil's last
		// SetCurrentTime, not from the moment the row is built.
		expireLabel.text = postMng.postUtil.GetExpireString(expireDay);
		countLabel.text = GameUtil.GetInstance.GetNumberFormat(count);
		// A type without a mapping yields an empty sprite name, so no icon is shown.
		iconSprite.spriteName = GetIconName();
	}

	//Make Anim & Add Item & Remove this item
	public void OnClickGetButton()
	{
		// Turning off the collider first keeps a second click during the fade from claiming the
		// reward twice.
		col.enabled = false;
		PostManager.GetInstance.ReceivedPostItem(id);
		AddItem();
		// Resetting before PlayForward makes each tween start from its beginning, even if it has
		// played before.
		tweenPos.ResetToBeginning();
		tweenAlpha.ResetToBeginning();
		tweenPos.PlayForward();
		tweenAlpha.PlayForward();
		StartCoroutine(RemovePost());
	}

	//코룻틴 딜레이 실행함.
	IEnumerator RemovePost()
	{
		// The argument is a point on the realtimeSinceStartup clock, 0.7 seconds from now, not a
		// duration.
		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 0.7f));
		// Repositioning lets the grid close the gap left by this row.
		postMng.GridViewReposition();
		Destroy(gameObject);
	}

	//포스트 아이콘 이미지에 이름을 가짐
	string GetIconName()
	{
		string iconName = string.Empty;
		switch(postType)
		{
		case en_postType.sp:
			iconName = "icon_sp";
			break;
		case en_postType.dia:
			iconName = "icon_diamond";
			break;
		case en_postType.sweep:
			iconName = "icon_sweep";
			break;
		case en_postType.potion:
			iconName = "mana_potion";
			break;
		case en_postType.gold:
			iconName = "icon_coin";
			break;
		case en_postType.brain:
			iconName = "icon_brain";
			break;
		case en_postType.scratchNormal:
			iconName = "icon_scratchCard2";
			break;
		case en_postType.scratchPremium:
			iconName = "icon_scratchCard3";
			break;
		case en_postType.dna_dan:
			iconName = "dna_dan";
			break;
		case en_postType.dna_larry:
			iconName = "dna_larry";
			break;
		case en_postType.dna_phil:
			iconName = "dna_phil";
			break;
		case en_postType.dna_chelsey:
			iconName = "dna_chelsey";
			break;
		case en_postType.dna_ben:
			iconName = "dna_ben";
			break;
		default:
			iconName = string.Empty;
			break;
		}
		return iconName;
		}


	//포스트 종류에 맞는 아이템을 플레이어에게 지급함.
	void AddItem()
	{
		switch(postType)
		{
		case en_postType.sp:
			player.AddSkillPoint(count);
			break;
		case en_postType.dia:
			player.AddDiamond(count);
			break;
		case en_postType.sweep:
			player.AddClearTicket(count);
			break;
		case en_postType.potion:
			player.AddManaPotion(count);
			break;
		case en_postType.gold:
			player.AddGold(count, false);
			break;
		case en_postType.brain:
			player.AddZombieBrain(count);
			break;
		case en_postType.scratchNormal:
			player.AddScratchCard(count);
			break;
		case en_postType.scratchPremium:
			player.AddPremiumScratchCard(count);
			break;
		case en_postType.dna_dan:
			player.AddDNA(en_gunners.DoctorDan, count);
			break;
		case en_postType.dna_larry:
			player.AddDNA(en_gunners.LumberjackLarry, count);
			break;
		case en_postType.dna_phil:
			player.AddDNA(en_gunners.FamerPhil, count);
			break;
		case en_postType.dna_chelsey:
			player.AddDNA(en_gunners.CheerleaderChelsey, count);
			break;
		case en_postType.dna_ben:
			player.AddDNA(en_gunners.BabyBen, count);
			break;
		default:
			break;
		}
	}
}
