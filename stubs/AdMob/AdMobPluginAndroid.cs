// Stand-in for the AdMob plug-in (an ad service): logs the banner, and answers a request one frame
// later with a blank banner.
using System;
using UnityEngine;

namespace AdMobShared
{
	public enum AdSize { Banner, SmartBanner }
}

public static class AdMobPluginAndroid
{
	public static event Action ReceivedAd;
	public static event Action<string> FailedToReceiveAd;
	public static event Action ShowingOverlay;
	public static event Action DismissedOverlay;
	public static event Action LeavingApplication;

	public static void CreateBannerView(string publisherId, AdMobShared.AdSize adSize, bool positionAtTop) { Debug.Log("AdMob: banner " + adSize + " for " + publisherId); }

	public static void RequestBannerAd(bool isTesting)
	{
		Debug.Log("AdMob: banner requested");
		Engine.NextFrame(() => { if (ReceivedAd != null) ReceivedAd(); });
	}

	public static void ShowBannerView() { Debug.Log("AdMob: banner shown"); }
	public static void HideBannerView() { Debug.Log("AdMob: banner hidden"); }

	internal static void Reset()
	{
		ReceivedAd = null;
		FailedToReceiveAd = null;
		ShowingOverlay = null;
		DismissedOverlay = null;
		LeavingApplication = null;
	}
}
