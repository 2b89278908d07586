// Stand-in for the ad service: showing an ad or the rate page prints and counts, nothing more.
using UnityEngine;

public static class AdManager
{
	public static int adsShown;
	public static int ratePagesOpened;

	public static void ShowAds() {
		adsShown++;
		Debug.Log("[Ads] ad shown (" + adsShown + " so far)");
	}

	public static void OpenRatePage() {
		ratePagesOpened++;
		Debug.Log("[Ads] rate page opened");
	}
}
