/*
 * Initializes Unity Ads, Chartboost and AppLovin once per process, then on every Start caches a
 * Chartboost interstitial and preloads an AppLovin one. Static state carries across scenes: the
 * init flag, the request counter, and AllowShowInterstitial, which triggers a request at Start
 * when true. Everything is skipped in the editor and until the date check passes.
 */
using ChartboostSDK;
using System;
using UnityEngine;

public class InterstitialIntegration : MonoBehaviour
{
    public static bool AllowShowInterstitial;

    /// <summary>
    /// True after a request passed the one-in-four counter and reached network selection, even if
    /// no network had an ad ready; false after a skipped request.
    /// </summary>
    public static bool ShowingInterstitial;

    private static bool _inited;

    private static string APPLOVIN_APP_ID = string.Empty;

    private const string UNITY_ADS_ID_TELVOTRO = "YOUR_UNITY_ADS_GAME_ID";

    private const string UNITY_ADS_ID_PARTNER = "";

    private static string UNITY_ADS_ID = string.Empty;

    private static string NAME = string.Empty;

    private static string CHARTBOOST_INTERSTITIAL_UNIT_ID = string.Empty;

    private static string CHARTBOOST_APP_ID = string.Empty;

    private static string CHARTBOOST_APP_SIGNATURE = string.Empty;


    private const string CHARTBOOST_INTERSTITIAL_UNIT_ID_TELVOTRO = "A";
    private const string CHARTBOOST_APP_ID_TELVOTRO = "YOUR_CHARTBOOST_APP_ID";
    private const string CHARTBOOST_APP_SIGNATURE_TELVOTRO = "YOUR_CHARTBOOST_APP_SIGNATURE";


    private const string CHARTBOOST_INTERSTITIAL_UNIT_ID_PARTNER = "A";
    private const string CHARTBOOST_APP_ID_PARTNER = "";
    private const string CHARTBOOST_APP_SIGNATURE_PARTNER = "";


    private const string CHARTBOOST_INTERSTITIAL_UNIT_ID_TELVOTRO_AMAZON = "A";
    private const string CHARTBOOST_APP_ID_TELVOTRO_AMAZON = "";
    private const string CHARTBOOST_APP_SIGNATURE_TELVOTRO_AMAZON = "";


    private const string CHARTBOOST_INTERSTITIAL_UNIT_ID_PARTNER_AMAZON = "A";
    private const string CHARTBOOST_APP_ID_PARTNER_AMAZON = "";
    private const string CHARTBOOST_APP_SIGNATURE_PARTNER_AMAZON = "";


    private const string APPLOVIN_ADS_ID_TELVOTRO = "YOUR_APPLOVIN_SDK_KEY";
    private const string APPLOVIN_ADS_ID_PARTNER = "";
    /// <summary>
    /// Counts ShowInterstial calls that get past the editor and date checks; reset to 0 each time
    /// an ad is attempted.
    /// </summary>
    private static int _adCounter;

    private static int _adCounterGameStart;




    private void Start()
    {
        // on editor return
        if (Application.isEditor)
        {
            return;
        }

        if (AdDateReached() == false)
        {
            return;
        }

        if (_inited == false)
        {
            // Above level 70 nothing is initialized and Start returns before caching or showing;
            // once initialized, this check no longer applies.
            if (GameModel.Level > 70)
            {
                return;
            }

            CHARTBOOST_INTERSTITIAL_UNIT_ID = CHARTBOOST_INTERSTITIAL_UNIT_ID_TELVOTRO;
            CHARTBOOST_APP_ID = CHARTBOOST_APP_ID_TELVOTRO;
            CHARTBOOST_APP_SIGNATURE = CHARTBOOST_APP_SIGNATURE_TELVOTRO;
            UNITY_ADS_ID = UNITY_ADS_ID_TELVOTRO;
            NAME = "Example Publisher GooglePlay";
            APPLOVIN_APP_ID = APPLOVIN_ADS_ID_TELVOTRO;

                UnityEngine.Advertisements.Advertisement.Initialize(UNITY_ADS_ID, false);

                Chartboost.CreateWithAppId(CHARTBOOST_APP_ID, CHARTBOOST_APP_SIGNATURE);

                _inited = true;

            AppLovin.InitializeSdk();
            AppLovin.SetSdkKey(APPLOVIN_APP_ID);


            Debug.Log("ADS inited " + NAME);
        }

        // init plugins

        Chartboost.cacheInterstitial(CBLocation.Default);

        // Runs on every Start, not only at first initialization, so each scene load asks both
        // networks to get an ad ready.
        AppLovin.PreloadInterstitial();

        Debug.Log("ADS ReturnedFromGame = " + AllowShowInterstitial);


        // The flag is cleared here in every case, because ShowInterstial clears it only when it
        // reaches network selection.
        if (AllowShowInterstitial)
        {
            ShowInterstial();
            AllowShowInterstitial = false;
        }
    }

    static void ShowMoreGames()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
        }
    }

    public void CacheInterstitialChartboost()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// Goes straight to Chartboost without the date check or the one-in-four counter.
    /// </summary>
    public void ShowInterstitialChartboost1()
    {
        InterstitialIntegration.ShowAdChartboost();
    }

    /// <summary>
    /// Compares the current local year and month against fixed values; Start and ShowInterstial do
    /// nothing until this returns true.
    /// </summary>
    static bool AdDateReached()
    {
        return DateTime.Now.Year > 2018 || DateTime.Now.Month >= 10;
    }

    public static void ShowInterstial()
    {
        // on editor return
        if (Application.isEditor)
        {
            return;
        }

        if (AdDateReached() == false)
        {
            return;
        }

       // Example: calls one to three leave the counter at 1, 2 and 3 and return; the fourth makes
       // it 4, which exceeds 3, so it resets to 0 and goes on to show.
       _adCounter++;

        if (_adCounter > 3)
        {
            _adCounter = 0;
        }
        else
        {
            Debug.Log("ADS Don't display Interstitial");
            ShowingInterstitial = false;
            return;
        }


        ShowingInterstitial = true;
        AllowShowInterstitial = false;

        Debug.Log("ADS ShowInterstialGameOverSurvival");

        bool hasCachedChartboost = Chartboost.hasInterstitial(CBLocation.Default);
        Debug.Log("ADS hasCachedChartboost = " + hasCachedChartboost);

        bool hasCachedApplovin = false;
        hasCachedApplovin = AppLovin.HasPreloadedInterstitial();
        Debug.Log("ADS hasCachedApplovin = " + hasCachedApplovin);


        // Priority is Unity Ads, then AppLovin, then Chartboost; if none is ready the request is
        // dropped, with the counter already reset.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        else if (hasCachedApplovin)
        {
            ShowApplovinAds();
        }
        else if (hasCachedChartboost)
        {
            ShowAdChartboost();
        }


    }


    static void ShowApplovinAds()
    {
        Debug.Log("ADS Show " + NAME + " Applovin ad!");
        if (Application.isEditor == false)
        {
            AppLovin.ShowInterstitial();
        }

        // Requests the next AppLovin ad right after showing; Chartboost is re-cached only in
        // Start.
        AppLovin.PreloadInterstitial();

    }

    static void ShowAdChartboost()
    {
        Debug.Log("ADS Show " + NAME + " ChartboostAndroid!");
        if (Application.isEditor == false)
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }

  
}
