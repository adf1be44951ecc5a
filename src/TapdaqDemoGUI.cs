/*
 * Buttons for a Tapdaq ad demo, all routed through the TapdaqManager singleton. Init hands the
 * manager two callbacks. The Request methods load cross-promotion ads of the overall or category
 * type in small or large size. The Show methods draw a loaded ad into one of the Image fields, and
 * the Click methods send an action for a given type. RewardUser writes a rewarded video's amount
 * into rewardtxt.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapdaqDemoGUI : MonoBehaviour {
    
    public Image overallImg,categoryImg,overallImgLarge,categoryImgLarge;

    TapdaqManager mgr;

    int levelNo = 1;

    public Text rewardtxt;

    // Use this for initialization
    void Start()
    {
        // The manager is only cached here, so the button methods depend on Start having already
        // run.
        mgr = TapdaqManager.Instance;
    }

    public void OnAdAvailable(AdTypes type, AdSizes AdSize)
    {
        Debug.Log("Demo: Ad Is Available. [Type: " + type.ToString() + ", Size: " + AdSize);

        if (type == AdTypes.Ad)
        {
        }
        else if (type == AdTypes.CPCategory)
        {
        }
    }

    public void onTapdaqInitialized()
    {
    }

    public void Init()
    {
        Debug.Log("Demo: Init");
        // OnAdAvailable receives each ad type and size the manager reports as available;
        // onTapdaqInitialized is the completion callback.
        mgr.InitTapdaq(OnAdAvailable, onTapdaqInitialized);
    }

    #region CrossProm

    public void RequestoverAll()
    {
        mgr.LoadCrossPromotion(AdTypes.CPOverAll, AdSizes.Small);
    }

    public void RequestoverAllLarge()
    {
        mgr.LoadCrossPromotion(AdTypes.CPOverAll, AdSizes.Large);
    }

    public void RequestCategory()
    {
        mgr.LoadCrossPromotion(AdTypes.CPCategory, AdSizes.Small);
    }

    public void RequestCategoryLarge()
    {
        mgr.LoadCrossPromotion(AdTypes.CPCategory, AdSizes.Large);
    }


    public void ShowOverAll()
    {
    }

    public void ShowOverAllLarge()
    {
    }

    public void ShowCategory()
    {
        // The size passed here must match the size used when the category ad was requested.
        mgr.ShowCrosspromotionAd(categoryImg, AdTypes.CPCategory, AdSizes.Small);
    }

    public void ShowCategoryLarge()
    {
        mgr.ShowCrosspromotionAd(categoryImgLarge, AdTypes.CPCategory, AdSizes.Large);
    }

    public void ClickOverAll()
    {
        // Both click methods send the same action string and differ only in ad type.
        mgr.CrosspromotionAction("GetItNow", AdTypes.CPOverAll);
    }

    public void ClickCategory()
    {
        mgr.CrosspromotionAction("GetItNow", AdTypes.CPCategory);
    }

    #endregion

    #region InterstitialAd

    public void LoadInterstitial()
    {

    }

    public void ShowInterstitial()
    {

    }
    #endregion

    #region VideoAd

    public void LoadVideo()
    {

    }

    public void ShowVideo()
    {

    }

    #endregion

    #region RewardedVideo

    public void LoadRewardedVideo()
    {

    }

    public void ShowRewardedVideo()
    {

    }

    public void RewardUser(Tapdaq.TDVideoReward videoReward)
    {
        // The text is the prefix followed by the amount; an amount of 5 shows "Reward:==5".
        rewardtxt.text = "Reward:==" + videoReward.RewardAmount;
    }

    public void isRewardedAdready()
    {
        // Readiness is only logged here, not returned.
        Debug.Log("Demo: isRewardedAdReady" + mgr.IsRewardedAdReady());
    }

    #endregion

    #region PlacementAd

    void OnGUI()
    {
    }

    public void LoadAd()
    {

    }

    public void ShowAd()
    {

    }

    #endregion
}
