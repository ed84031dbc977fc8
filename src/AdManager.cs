/*
 * Creates one smart-size Android AdMob banner when the object wakes, requests an ad for it and
 * hides it at once, so the banner exists before any game state asks for it. ShowAd and HideAds
 * then show or hide that same banner, and ShowAd is gated by a persisted count of its own calls.
 * While the component is enabled it subscribes handlers to the plugin's static ad events, and
 * those handlers only log.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Number of ShowAd calls that pass without showing the banner.
	/// </summary>
	private const int FREE_ADS = 1;
	private bool testAds;
	private string publisherID = "YOUR_AD_UNIT_ID";
	
	void Awake()
	{
		Debug.Log("Showing add");
		AdMobPluginAndroid.CreateBannerView(publisherID, AdMobShared.AdSize.SmartBanner, false);
		Debug.Log("Created Banner View");
		AdMobPluginAndroid.RequestBannerAd(testAds);
		Debug.Log("Requested Banner Ad");
		// The banner stays hidden until a game state calls ShowAd.
		AdMobPluginAndroid.HideBannerView();
	}
	
	public void ShowAd()
	{
		// adsShown is read before it is incremented, so with FREE_ADS at 1 the call that sees 0
		// shows nothing and every later call shows the banner; the counter grows on every call,
		// shown or not.
		if(Data.Instance.persistent.adsShown >= FREE_ADS)
			AdMobPluginAndroid.ShowBannerView();
		Data.Instance.persistent.adsShown++;
	}
	
	public void HideAds()
	{
		AdMobPluginAndroid.HideBannerView();
	}
	
	
	void OnEnable() {
        Debug.Log("Registering for AdMob Events");
        AdMobPluginAndroid.ReceivedAd += HandleReceivedAd;
        AdMobPluginAndroid.FailedToReceiveAd += HandleFailedToReceiveAd;
        AdMobPluginAndroid.ShowingOverlay += HandleShowingOverlay;
        AdMobPluginAndroid.DismissedOverlay += HandleDismissedOverlay;
        AdMobPluginAndroid.LeavingApplication += HandleLeavingApplication;
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added, so the static plugin events hold no reference
    /// to a disabled component.
    /// </summary>
    void OnDisable() {
        Debug.Log("Unregistering for AdMob Events");
        AdMobPluginAndroid.ReceivedAd -= HandleReceivedAd;
        AdMobPluginAndroid.FailedToReceiveAd -= HandleFailedToReceiveAd;
        AdMobPluginAndroid.ShowingOverlay -= HandleShowingOverlay;
        AdMobPluginAndroid.DismissedOverlay -= HandleDismissedOverlay;
        AdMobPluginAndroid.LeavingApplication -= HandleLeavingApplication;
    }

    public void HandleReceivedAd() {
        Debug.Log("HandleReceivedAd event received");
    }

    public void HandleFailedToReceiveAd(string message) {
        Debug.Log("HandleFailedToReceiveAd event received with message:");
        Debug.Log(message);
    }

    public void HandleShowingOverlay() {
        Debug.Log("HandleShowingOverlay event received");
    }

    public void HandleDismissedOverlay() {
        Debug.Log("HandleDismissedOverlay event received");
    }

    public void HandleLeavingApplication() {
        Debug.Log("HandleLeavingApplication event received");
    }
}
