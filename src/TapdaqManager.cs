using UnityEngine;
using UnityEngine.UI;

public enum AdTypes {
    CPOverAll,
    Video,
    Interstitial,
    CPCategory,
    None,
    Ad
}

public enum AdSizes {
    Large,
    Medium,
    Small
}

public class TapdaqManager : SingeltonBase<TapdaqManager> {

#pragma warning disable CS0067 // The event 'TapdaqManager.isUnityBannerLoaded' is never used
    public delegate void UnityBannerLoaded();
    public delegate void AdAvailableDelegate(AdTypes type, AdSizes size);
    public delegate void TapdaqReadyDelegate();

    public event UnityBannerLoaded isUnityBannerLoaded;
#pragma warning restore CS0067 // The event 'TapdaqManager.isUnityBannerLoaded' is never used
    public event AdAvailableDelegate OnAdAvailable = null;
    public event TapdaqReadyDelegate OnTapdaqReady = null;

    public static bool IsVideoAdLoaded = false;
    public static bool IsInterstitialAdLoaded = false;

    public bool IS_TAPDAQ_ENABLE = false;
    public string ANDROID_APP_ID = null;
    public string ANDROID_CLIENT_KEY = null;
    public string HTML_CLIENT_KEY = null;
    public string IOS_APP_ID = null;
    public string IOS_CLIENT_KEY = null;

    public static bool isContentRetrived = false;

    public bool IsRewardedAdReady() {
        return IsVideoAdLoaded;
    }

    public void InitTapdaq(AdAvailableDelegate onAdAvailable, TapdaqReadyDelegate onTapdaqReady) {
        OnAdAvailable += onAdAvailable;
        OnTapdaqReady += onTapdaqReady;
        InitTapdaq();
    }

    public void InitTapdaq() {
#if UNITY_ANDROID
        Tapdaq.Instance.Initialise(IS_TAPDAQ_ENABLE, false, ANDROID_APP_ID, ANDROID_CLIENT_KEY, HTML_CLIENT_KEY);
#elif UNITY_IOS
    Tapdaq.Instance.Initialise (IS_TAPDAQ_ENABLE, false, IOS_APP_ID, IOS_CLIENT_KEY, HTML_CLIENT_KEY);
#endif
        Debug.Log("Tapdaq -> InitTapdaq");
        Tapdaq.Instance.OnAdAvailable += AdAvailable;
        Tapdaq.Instance.OnConfigLoaded += TapdaqIsReady;
    }

#region CROSS_PROMOTION_ADD -----------------------------------------------------------------------------------------------

    public void LoadCrossPromotion(AdTypes type, AdSizes size) {
        if (size == AdSizes.Large)
            Tapdaq.Instance.LoadCrossPromotion(type);
        else
            Tapdaq.Instance.LoadCrossPromotion(type, new TDImageScaleTypeMedium(410, 100));

        Debug.Log("TapdaqManager -> LoadCrossPromotion");
    }

    public bool ShowCrosspromotionAd(Image image, AdTypes type, AdSizes size) {
        TDCrossPromotionResult adPromotionResult;
        if (size == AdSizes.Large)
            adPromotionResult = Tapdaq.Instance.GetCrossPromotionAd(type, null);
        else
            adPromotionResult = Tapdaq.Instance.GetCrossPromotionAd(type, new TDImageScaleTypeMedium(410, 100), null);

        if (adPromotionResult != null) {
            image.sprite = Sprite.Create(adPromotionResult.Texture, new Rect(0, 0, adPromotionResult.Texture.width, adPromotionResult.Texture.height), new Vector2(0, 0));

            Debug.Log("TapdaqManager -> ShowCrosspromotionAd -> " + type);
            return true;
        } else {
            Debug.Log("TapdaqManager -> ShowCrosspromotionAd -> No " + type + " Available");
            return false;
        }
    }

    public void CrosspromotionAction(string actionType, AdTypes type) {

        if (actionType == "GetItNow") {
            Tapdaq.Instance.CrossPromotionDidClick(HTML_CLIENT_KEY, type);
        }
        else {
            Tapdaq.Instance.CrossPromotionDidClose(HTML_CLIENT_KEY, type);
        }
    }
#endregion // CROSS_PROMOTION_ADD

    #region CALLBACK -----------------------------------------------------------------------------------------------

    private void TapdaqIsReady() {
        Debug.Log("TapdaqManager -> TapdaqIsReady Called");
        if(OnTapdaqReady != null)
            OnTapdaqReady();
    }

    private void AdAvailable(AdTypes type) {
        Debug.Log("TapdaqManager -> AdAvailable Called");
        if(type == AdTypes.Video) {
            IsVideoAdLoaded = true;
        }
        else if(type == AdTypes.Interstitial) {
            IsInterstitialAdLoaded = true;
        }
        else if(type == AdTypes.CPOverAll) {
            if(OnAdAvailable != null)
                OnAdAvailable(AdTypes.CPOverAll, AdSizes.Large);
        }
        else if(type == AdTypes.CPCategory) {
            if(OnAdAvailable != null)
                OnAdAvailable(AdTypes.CPCategory, AdSizes.Large);
        }
    }

    #endregion // CALLBACK
}
