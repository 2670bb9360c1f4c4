/*
 * Wraps Flurry analytics: Init starts one session per app run and logs an app-start event.
 * LogEvent echoes each event name to the Unity console before sending it.
 */
using UnityEngine;
using Prime31;
public class AnalyticsIntegration  {

	static bool _inited = false;
	public static void Init()
    {
		if(_inited) return;
		string flurryApiKeyAndroid = "YOUR_FLURRY_API_KEY";
		string schemaVersion = "YOUR_FLURRY_SCHEMA_VERSION";

		FlurryAnalytics.startSession(flurryApiKeyAndroid, false);
		LogEvent("Started App");
        _inited = true;
    }	

	public static void LogEvent(string eventName)
	{
		Debug.Log ("LOG EVENT: " + eventName);
		FlurryAnalytics.logEvent(eventName);
	}


}
