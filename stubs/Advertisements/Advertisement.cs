// Stand-in for the rewarded-video ad SDK (Unity Ads, UnityEngine.Advertisements): an ad is shown
// and watched to the end at once, so the callback hears Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// Stand-in only: how many ads were shown.
		public static int ShownCount;

		public static void Show(string placementId, ShowOptions options)
		{
			ShownCount++;
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
