// Stands in for the ad network: every ad is ready, a shown ad is only logged, and a video counts as watched at once,
// unless videoWatched is set to false: then it is skipped, and nothing is called.
using UnityEngine;

public class GlobalAdManager : PersistentLocalSingleton<GlobalAdManager>
{
	public bool videoWatched = true;

	public bool hasInterstitial()
	{
		return true;
	}

	public bool hasVideo(string placement)
	{
		return true;
	}

	public void showInterstitial(string placement)
	{
		Debug.Log("Ad: interstitial " + placement);
	}

	public void showInterstitial(int index, string placement)
	{
		Debug.Log("Ad: interstitial " + index + " " + placement);
	}

	public void hideBanner()
	{
		Debug.Log("Ad: banner hidden");
	}

	public void showVideoAds(System.Action onWatched, string placement)
	{
		Debug.Log("Ad: video " + placement);
		if (videoWatched)
		{
			onWatched();
		}
	}
}
