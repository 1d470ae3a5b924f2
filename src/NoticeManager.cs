/*
 * Builds the notice banner list from server data and shows the daily notice popup. InitNotice
 * creates one banner per notice entry, downloads its texture and wires its click to open the
 * entry's link. The link is stored as the banner's name. ShowNoticePopup opens the popup unless it
 * was dismissed with the toggle today (UTC date), then waits until OnClickConfrim closes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoticeManager : Singleton<NoticeManager>
{
	const string TODAYCHECK_KEY = "TodayCheck";
    const string TODAYDATE_KEY = "TodayDate";
    const int UN_CHECKED = 0;
    const int CHECKED = 1;

    public GameObject bannerPrefab;
    public UITable tableBanner;
	public UIToggle checkToggle;

    List<object> noticeList;
    bool isPopupShow;

    public void InitNotice()
    {
        isPopupShow = false;
        GetBannerInfo(Singleton<PlayFabZombieServer>.GetInstance.GetNoticeInfo());
    }

    public IEnumerator ShowNoticePopup()
    {
        // The date is compared as a short date string. On a new day the stored check is reset, so
        // the popup shows again.
        if (!PlayerPrefs.GetString(TODAYDATE_KEY).Equals(System.DateTime.UtcNow.ToShortDateString()))
        {
            PlayerPrefs.SetInt(TODAYCHECK_KEY, UN_CHECKED);
        }
        if (PlayerPrefs.GetInt(TODAYCHECK_KEY) == UN_CHECKED)
        {
            Singleton<DialogManager>.GetInstance.EnableNotice();
            isPopupShow = true;
        }
        // Keeps the calling coroutine waiting until OnClickConfrim sets isPopupShow to false.
        while (isPopupShow)
        {
            yield return GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 0.1f);
        }
    }

    void GetBannerInfo(List<object> noticeList)
    {
        for(int i = 0; i < noticeList.Count; i++)
        {
            // Each entry must be a dictionary with "url" and "link" keys. A missing key throws and
            // stops the loop.
            Dictionary<string, object> noticeData = noticeList[i] as Dictionary<string, object>;
            string textureUrl = noticeData["url"].ToString();
            string link = noticeData["link"].ToString();
            GameObject banner = Instantiate(bannerPrefab);
            StartCoroutine(SetBannerTexture(banner.GetComponent<UITexture>(), textureUrl));
            List<EventDelegate> clickEvent = new List<EventDelegate>();
            EventDelegate eventDelegate = new EventDelegate(this, "OnClickBanner");
            EventDelegate.Parameter eventParam = new EventDelegate.Parameter();
            // The banner's name carries the link. The event parameter passes the banner itself to
            // OnClickBanner.
            banner.name = link;
            eventParam.obj = banner;
            eventDelegate.parameters[0] = eventParam;
            clickEvent.Add(eventDelegate);
            banner.GetComponent<UIEventTrigger>().onClick = clickEvent;
            banner.transform.parent = tableBanner.transform;
            banner.transform.localScale = Vector3.one;
            banner.SetActive(true);
        }
        // Repositions the table once, after all banners are parented.
        tableBanner.repositionNow = true;
    }

    IEnumerator SetBannerTexture(UITexture bannerTexture, string textureUrl)
    {
        WWW www = new WWW(textureUrl);
        yield return www;
        bannerTexture.mainTexture = www.texture;
    }

    public void OnClickBanner(GameObject banner)
    {
        Application.OpenURL(banner.name);
    }

    public void OnClickConfrim()
    {
        Singleton<DialogManager>.GetInstance.DisableNotice();
        // Only a checked toggle stores today's date. Unchecked keeps the popup showing on later
        // calls.
        if (checkToggle.value)
        {
            PlayerPrefs.SetString(TODAYDATE_KEY, System.DateTime.UtcNow.ToShortDateString());
            PlayerPrefs.SetInt(TODAYCHECK_KEY, CHECKED);
        }
        else
        {
            PlayerPrefs.SetInt(TODAYCHECK_KEY, UN_CHECKED);
        }
        isPopupShow = false;
    }

}
