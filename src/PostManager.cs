/*
 * A singleton mailbox panel. SetReadList keeps a map from post id to the yyyy/MM/dd day it was
 * last claimed, fetches the post list from the server, freezes the current time and toggles the
 * new-mail icon. FilterPost and CheckNewPost apply the same visibility rule. The first builds a
 * row for each visible post; the second stops at the first one. Rows report claims back through
 * ReceivedPostItem. SetReadList must run before InitPostBox, ReceivedPostItem or ClosePostBox,
 * because they use readList and postList.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 커뮤니티 -> 우편함 UI
/// </summary>

public class PostManager : Singleton<PostManager> 
{
	//TypeDefine
	public UIGrid gridPost;
	public GameObject postPrefab;
	public UISprite newIcon;
	public GameObject postNothing;
	public BoxCollider btnCollider;

	List<object> postList;
	Dictionary<int, string> readList;
	public PostUtil postUtil;

	/// <summary>
	/// When readList is null, callers get a fresh empty dictionary that is not stored, so changes
	/// to it are lost.
	/// </summary>
	public Dictionary<int , string> GetReadList()
	{
		if(readList == null)
		{
			return new Dictionary<int, string>();
		}
		else
		{
			return readList;
		}
	}

	//우편 확인 기록를 셋팅하고 데일리우편을 확인해서 새로운 우편를 알리는 마크를 보일것인지 판단함.
	public void SetReadList(Dictionary<int , string> readList)
	{
		if(readList == null)
		{
			this.readList = new Dictionary<int, string>();
		}
		else
		{
			// The caller's instance is kept, so stamps later added by ReceivedPostItem also appear
			// in the caller's dictionary.
			this.readList = readList;
		}
		postList = PlayFabZombieServer.GetInstance.GetPostInfo();
		postUtil.SetCurrentTime();
		SetVIsibleNewIcon(CheckNewPost());
	}

	public void InitPostBox()
	{
		FilterPost();
		btnCollider.enabled = true;
	}
	
	void FilterPost()
	{
		//Filter post
		for( int i = 0 ; i < postList.Count ; i++)
		{
			Dictionary<string, object> wrapper = postList[i] as Dictionary<string, object>;
			int id = Convert.ToInt32(wrapper["id"]);

			// Both times end at 23:59:59, so a result of zero or less means today is on or before
			// the expiry day.
			int isExpire = DateTime.Compare(postUtil.GetCurrentTime(), postUtil.StringToDateTime(wrapper["expireDay"].ToString()));
			if(isExpire <= 0)
			{
				if(Convert.ToBoolean(wrapper["isDaily"]))
				{
					if(readList.ContainsKey(id))
					{
						// A daily post reappears when its stamp is not today's date. A stamp from
						// yesterday compares nonzero, so the post shows again.
						if(DateTime.Compare(postUtil.GetCurrentTime(), postUtil.StringToDateTime(readList[id])) != 0)
						{
							CreatePost(wrapper);
						}
					}
					else
					{
						CreatePost(wrapper);
					}
				}
				else
				{
					// A one-time post shows only if it was never claimed and its start day is
					// today or earlier.
					if((readList.ContainsKey(id) == false) && (DateTime.Compare(postUtil.GetCurrentTime(), postUtil.StringToDateTime(wrapper["startDay"].ToString())) >= 0))
					{
						CreatePost(wrapper);
					}
				}
			}
		}
		GridViewReposition();
	}
	
	void CreatePost(Dictionary<string, object> item)
	{
		GameObject post = Instantiate(postPrefab);
		post.GetComponent<ItemPost>().SetValue(item);
		// Setting transform.parent keeps the world scale, so the local scale is reset to one
		// afterwards.
		post.transform.parent = gridPost.transform;
		post.transform.localScale = Vector3.one;
		post.gameObject.SetActive(true);
	}

	public void OnClickAllGetButton()
	{
		// InitPostBox turns this collider back on the next time the box is filled.
		btnCollider.enabled = false;
		ItemPost[] itemList = gridPost.GetComponentsInChildren<ItemPost>();
		for(int i = 0 ; i < itemList.Length ; i++)
		{
			itemList[i].OnClickGetButton();
		}
	}

	/// <summary>
	/// Receiveds the post item. read list 갱신함.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void ReceivedPostItem(int id)
	{
		// Overwriting the stamp is how a daily post gets hidden until the date changes.
		if(readList.ContainsKey(id))
		{
			readList[id] = postUtil.DateTimeToString(postUtil.GetCurrentTime());
		}
		else
		{
			readList.Add(id, postUtil.DateTimeToString(postUtil.GetCurrentTime()));
		}
	}

	//===========Button Event==========
	public void ClosePostBox()
	{
		foreach(Transform child in gridPost.transform)
		{
			Destroy(child.gameObject);
		}
		// The post list is not fetched again here. Recomputing the icon uses the new stamps, so
		// posts just claimed no longer count as new.
		SetVIsibleNewIcon(CheckNewPost());
	}

	//===========Set UI================
	public void GridViewReposition()
	{
		gridPost.repositionNow = true;
	}
	
	bool CheckNewPost()
	{
		bool isNewPost = false;
		for( int i = 0 ; i < postList.Count ; i++)
		{
			Dictionary<string, object> wrapper = postList[i] as Dictionary<string, object>;
			int id = Convert.ToInt32(wrapper["id"]);
			int isExpire = DateTime.Compare(postUtil.GetCurrentTime(), postUtil.StringToDateTime(wrapper["expireDay"].ToString()));
			if(isExpire <= 0)
			{
				if(Convert.ToBoolean(wrapper["isDaily"]))
				{
					if(readList.ContainsKey(id))
					{
						if(DateTime.Compare(postUtil.GetCurrentTime(), postUtil.StringToDateTime(readList[id])) != 0)
						{
							isNewPost = true;
							break;
						}
					}
					else
					{
						isNewPost = true;
						break;
					}
				}
				else
				{
					if((readList.ContainsKey(id) == false) && (DateTime.Compare(postUtil.GetCurrentTime(), postUtil.StringToDateTime(wrapper["startDay"].ToString())) >= 0))
					{
						isNewPost = true;
						break;
					}
				}
			}
		}
		return isNewPost;
	}
	public void SetVIsibleNewIcon(bool visible)
	{
		newIcon.gameObject.SetActive(visible);
	}
	
	public void SetvisibleNotingMessage(bool visible)
	{
		postNothing.SetActive(visible);
	}
}
