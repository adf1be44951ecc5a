/*
 * Holds the ad-network identifiers, placement tag strings and static ad state shared by the game,
 * and routes ad requests. An interstitial request goes to the NORRELIATapdaqHandler singleton
 * unless ads were removed in preferences. The instance handlers log GoogleMobileAds banner and
 * interstitial events. A reported banner load goes on to call showAdmob.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Advertisements;

public partial class AdManager
{
    public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";

    public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
    public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";
    public const string FB_LIKE = "https://www.facebook.com";
    public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
    public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
    public const string HeyzapSDK_PublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
    public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    /// <summary>
    /// The PH_ constants are lower-case placement tag strings of the same form as the tag argument
    /// taken by ShowPHContent.
    /// </summary>
    public const string PH_GAMELAUNCH = "game_launch";
    public const string PH_GAMELAUNCH_ADS = "ads_game_launch";
    public const string PH_GAMERESUME = "game_resume";
    public const string PH_LEVELCOMPLETE = "level_complete";
    public const string PH_STOREOPEN = "store_open";
    public const string PH_MAINMENU = "main_menu";
    public const string PH_MOPUB = "mopub_ads";
    public const string PH_MOREGAMES = "more_games";
    public const string PH_GANGWARSPROMO = "gangwars_promo";
    public const string PH_GANGWARSLEADERBOARDPROMO = "gangwars_leaderboard_promo";
    public const string PH_INAPPOPEN = "iap_open";

    public static bool isRateUsShowing = false;

    public static bool TAPJOY_INIT = false;

    public const int P_ANDROID = 0;
    public const int P_AMAZON = 1;
    /// <summary>
    /// PLATFORM is a compile-time constant fixed to P_ANDROID, so any comparison against it is
    /// resolved when compiling rather than at run time.
    /// </summary>
    public const int PLATFORM = P_ANDROID;

    public static bool Islaunched = false;

    /// <summary>
    /// Static fields are shared by every AdManager instance and by the static methods, so one
    /// banner and one interstitial exist for the whole game.
    /// </summary>
    public static BannerView bannerView;
    public static InterstitialAd interstitial;

    public static bool isBannerLoaded = false;


    public static bool areAdsInitialized = false;

    public static bool isExitPressed = false;
    public static bool showInterstatialWhenLoaded = false;


    public static void RequestAdmobBanner()
    {
    }

    public static void ShowAdmobBanner()
    {
    }

    public static void HideAdmobBanner()
    {
        // Does nothing while bannerView is null, so it can be called before any banner has been
        // created.
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
    public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
    public static void RequestAdMobInterstitial()
    {
        // Once ads are removed, the method returns before the Tapdaq handler is touched, so no
        // load is ever started.
        if (PreferenceManager.AdsRemoved)
        {
            return;
        }
        // Loading is handed to the handler singleton, which is given the current
        // Constants.Selected_Level value.
        SingeltonBase<NORRELIATapdaqHandler>.Instance.LoadAd(Constants.Selected_Level);

    }

    public static void ShowAdmonInterstitial()
    {
    }
    public static void cacheChartBoost()
    {
    }

    public static void showChartBoost()
    {
    }

    public static void hideAdmob()
    {
        try
        {
            Debug.Log("Banner is now Hide");
        }
        catch (Exception)
        {

        }
    }

    public static void ShowPHContent(string tag)
    {
    }

    /// <summary>
    /// When this runs, the ad is displayed immediately through showAdmob, so each reported load
    /// leads straight to a show.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received.");
        showAdmob();

    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // args.Message is concatenated into the log so the failure reason reported by the ad SDK
        // is kept.
        Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received");
    }

    /// <summary>
    /// This handler and HandleInterstitialClosing have no access modifier and so are private,
    /// unlike the other handlers, and can only be attached from inside the class.
    /// </summary>
    void HandleAdClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received");
    }

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLoaded event received.");

    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLeftApplication event received");
    }

    #endregion
}
