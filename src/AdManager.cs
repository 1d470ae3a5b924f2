using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads. The cooldown end fields hold DateTime ticks; AdsDisplayController and
/// TabController compare them with DateTime.Now.Ticks, and PlayData saves them.
/// </summary>
public class AdManager : Singleton<AdManager>
{
	public const int	AD_DIAMOND				= 5;		// 광고 보상 다이아
	public const int	AD_SCRATCHCARD			= 1;		// 광고 보상 스크래치 카드
	public const float	AD_DIAMONDCOOL_SEC		= 600f;		// 광고 쿨타임 (초)
	public const float	AD_SCRATCHCARDCOOL_SEC	= 600f;
	public const float	AD_GOLDCOOL_SEC			= 600f;

	public long Ad_diamondCool_end_sec;
	public long Ad_scratchCardCool_end_sec;
	public long Ad_goldCool_end_sec;

	public bool isCool_Ad_Diamond = false;
	public bool isCool_Ad_ScratchCard = false;
	public bool isCool_Ad_Gold = false;

	private readonly string placementId = "rewardedVideo";

	void Start()
	{
		// 저장된 광고 쿨타임 복원
		PlayData playData = Singleton<GameManager>.GetInstance.loadObject.playData;

		Ad_diamondCool_end_sec = playData.Ad_diamondCool_end_sec;
		Ad_scratchCardCool_end_sec = playData.Ad_scratchCardCool_end_sec;
		Ad_goldCool_end_sec = playData.Ad_goldCool_end_sec;

		isCool_Ad_Diamond = playData.isCool_Ad_Diamond;
		isCool_Ad_ScratchCard = playData.isCool_Ad_ScratchCard;
		isCool_Ad_Gold = playData.isCool_Ad_Gold;
	}

	/// <summary>
	/// The callback hears true only when the ad was watched to the end.
	/// </summary>
	public void ShowAd(AdCallback callback)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = (ShowResult result) => {
			callback(result == ShowResult.Finished);
		};
		Advertisement.Show(placementId, options);
	}

	public void CompleteAD(en_adsType adsType, long coolEndTime)
	{
		switch (adsType)
		{
			case en_adsType.video_diamond:
				Ad_diamondCool_end_sec = coolEndTime;
				isCool_Ad_Diamond = true;
				break;
			case en_adsType.video_scratchCard:
				Ad_scratchCardCool_end_sec = coolEndTime;
				isCool_Ad_ScratchCard = true;
				break;
			case en_adsType.video_gold:
				Ad_goldCool_end_sec = coolEndTime;
				isCool_Ad_Gold = true;
				break;
		}
	}
}
