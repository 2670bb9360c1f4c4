// Stand-in for the Prime31 plug-ins used: FlurryAnalytics (analytics) and EtceteraAndroid (review prompt).
// They print what they are asked and record it in public lists for the host and tests.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static readonly List<string> Events = new List<string>();

		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Debug.Log("Flurry: session started");
		}

		public static void logEvent(string eventName)
		{
			Events.Add(eventName);
			Debug.Log("Flurry: event " + eventName);
		}
	}

	public static class EtceteraAndroid
	{
		// Each prompt as "title | message".
		public static readonly List<string> ReviewPrompts = new List<string>();

		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazon)
		{
			ReviewPrompts.Add(title + " | " + message);
			Debug.Log("Review prompt: " + title + " | " + message);
		}
	}
}
