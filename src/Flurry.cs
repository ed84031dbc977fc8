/*
 * Singleton that registers itself and starts an analytics session in Awake, then passes event
 * names and user IDs to the Android analytics plugin through static methods.
 */
using UnityEngine;

public class Flurry : Singleton<Flurry>
{
	void Awake ()
	{
		RegisterSingleton(this);
		
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
	}
	
	public static void LogEvent(string eventName)
	{
		FlurryAndroid.logEvent(eventName, false);
	}
	
	public static void SetUserID(string userID)
	{
		FlurryAndroid.setUserID(userID);
	}
}
