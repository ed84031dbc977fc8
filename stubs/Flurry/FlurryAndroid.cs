// Stand-in for the Flurry analytics plug-in (an analytics service): logs what it would send.
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool locationReporting, bool logUseHttps) { Debug.Log("Flurry: start session " + apiKey); }
	public static void logEvent(string eventId, bool timed) { Debug.Log("Flurry: event " + eventId); }
	public static void setUserID(string userId) { Debug.Log("Flurry: user " + userId); }
}
