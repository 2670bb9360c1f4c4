// Stand-ins for the ad services: ChartboostSDK.Chartboost with CBLocation, AppLovin and Unity Ads
// (UnityEngine.Advertisements.Advertisement). No ad is shown: they print what they are asked and keep
// the state the calls imply, with counters of the ads "shown" for the host and tests.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static int Shown;
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void CreateWithAppId(string appId, string appSignature)
		{
			Debug.Log("Chartboost: created for app " + appId);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			cached.Add(location);
			Debug.Log("Chartboost: interstitial cached at " + location);
		}

		public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

		public static void showInterstitial(CBLocation location)
		{
			bool had = cached.Remove(location);
			if (had) Shown++;
			Debug.Log("Chartboost: show interstitial at " + location + (had ? " (shown " + Shown + ")" : " (none cached)"));
		}
	}
}

// The legacy AppLovin plug-in's static API.
public static class AppLovin
{
	public static bool Preloaded;
	public static int Shown;

	public static void InitializeSdk() { Debug.Log("AppLovin: SDK initialized"); }
	public static void SetSdkKey(string sdkKey) { Debug.Log("AppLovin: SDK key set"); }
	public static void PreloadInterstitial() { Preloaded = true; Debug.Log("AppLovin: interstitial preloaded"); }
	public static bool HasPreloadedInterstitial() => Preloaded;

	public static void ShowInterstitial()
	{
		if (Preloaded) Shown++;
		Debug.Log("AppLovin: show interstitial" + (Preloaded ? " (shown " + Shown + ")" : " (none preloaded)"));
		Preloaded = false;
	}
}

namespace UnityEngine.Advertisements
{
	// Unity Ads loads its own ads: after Initialize an ad is always ready.
	public static class Advertisement
	{
		public static bool isInitialized;
		public static int Shown;

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("Unity Ads: initialized for game " + gameId + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady() => isInitialized;

		public static void Show()
		{
			if (isInitialized) Shown++;
			Debug.Log("Unity Ads: show" + (isInitialized ? " (shown " + Shown + ")" : " (not initialized)"));
		}
	}
}
