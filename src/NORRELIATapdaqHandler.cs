/*
 * Drives cross-promotion ads on the main menu and level-end screens through TapdaqManager. Start
 * registers two callbacks. Once the config loads, the overall promotion is requested, then the
 * category promotion three seconds later. When an overall promotion becomes available it is shown
 * on the main menu unless the player closed it. Each level, RequestLevelEndAd picks a type from
 * two level lists and stores it in cpAdType, which the click and close handlers read to report the
 * matching type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NORRELIATapdaqHandler : SingeltonBase<NORRELIATapdaqHandler> {

    public GameObject mainMenuCPObject;
    public GameObject levelEndCPObject;

    public Image mainMenuImage;
    public Image levelEndImage;

    /// <summary>
    /// Set by CloseMenuAd. While true, ShowOverAllMainMenu does nothing, even from availability
    /// callbacks, until ShowOverAllMainMenuAd_fn clears it.
    /// </summary>
    private bool isMenuAdHidden = false;

    String[] mediationStratergyArray;

    /// <summary>
    /// Levels are zero-padded to two digits and matched with a trailing comma, so level 6 searches
    /// "06," and level 9 matches the category list.
    /// </summary>
    public string overallAtLevel = "06,12,18,24,30";
    public string categoryAtLevel = "03,09,15,21,27";
    public string mediationStratergy = "v,i";

    public static bool isMainMenuAd = false;

    /// <summary>
    /// The level-end promotion type chosen last. With None, clicks and closes report nothing.
    /// </summary>
    AdTypes cpAdType = AdTypes.CPCategory;
    AdTypes mediationAdType = AdTypes.Video;

    int CP_Range = 3;
    int NoOfCPType = 2;

    void Start() {
        // Subscribes OnAdAvailable and ConfigLoaded, then starts the SDK.
        TapdaqManager.Instance.InitTapdaq(OnAdAvailable, ConfigLoaded);
        isMainMenuAd = true;

        mediationStratergyArray = mediationStratergy.Split(',');
    }

    // Update is called once per frame
    void Update() {
    }

    private void OnAdAvailable(AdTypes type, AdSizes adsize) {
        Debug.Log("NORRELIATapdaqHandler: Ad Is Available");
        if (type == AdTypes.CPOverAll) {
            ShowOverAllMainMenu();
        }
    }

    private void ConfigLoaded() {
        Debug.Log("NORRELIATapdaqHandler: Tapdaq config loaded");
        RequestMainMenuOverall();
    }

    void RequestMainMenuOverall() {

        TapdaqManager.Instance.LoadCrossPromotion(AdTypes.CPOverAll, AdSizes.Large);
        // Invoke looks the method up by its name string, so renaming RequestCategoryLarge stops
        // the delayed request without any compile error.
        this.Invoke("RequestCategoryLarge", 3);

    }
    void RequestCategoryLarge() {
        TapdaqManager.Instance.LoadCrossPromotion(AdTypes.CPCategory, AdSizes.Large);

    }

    /// <summary>
    /// Clears the flag set by CloseMenuAd so the menu ad can be shown again.
    /// </summary>
    public void ShowOverAllMainMenuAd_fn() {
        isMenuAdHidden = false;
        ShowOverAllMainMenu();
    }

    public void ShowOverAllMainMenu() {

        if (isMenuAdHidden) return;

        Debug.Log("NORRELIATapdaqHandler: Show Overall MainMenu");

        // The panel is active only if a promotion texture was put into the image.
        mainMenuCPObject.SetActive(TapdaqManager.Instance.ShowCrosspromotionAd(mainMenuImage, AdTypes.CPOverAll, AdSizes.Large));

        isMainMenuAd = false;
    }
    void ShowOverallLevelEnd() {
        Debug.Log("NORRELIATapdaqHandler: Show Overall LevelEnd");

        levelEndCPObject.SetActive(TapdaqManager.Instance.ShowCrosspromotionAd(levelEndImage, AdTypes.CPOverAll, AdSizes.Large));

    }
    void ShowCategoryLevelEnd() {
        Debug.Log("NORRELIATapdaqHandler: Show Category LevelEnd");

        levelEndCPObject.SetActive(TapdaqManager.Instance.ShowCrosspromotionAd(levelEndImage, AdTypes.CPCategory, AdSizes.Large));

    }


    public void RequestLevelEndAd(int currentLevel) {
        // The category list is checked first, so a level on both lists gets a category promotion.
        if ((categoryAtLevel + ",").Contains(string.Format("{0:00},", currentLevel))) {
            Debug.Log("NORRELIATapdaqHandler: Request Category LevelEnd");
            TapdaqManager.Instance.LoadCrossPromotion(AdTypes.CPCategory, AdSizes.Large);

            cpAdType = AdTypes.CPCategory;

        } else if ((overallAtLevel + ",").Contains(string.Format("{0:00},", currentLevel))) {
            Debug.Log("NORRELIATapdaqHandler: Request Overall LevelEnd");

            TapdaqManager.Instance.LoadCrossPromotion(AdTypes.CPOverAll, AdSizes.Large);
            cpAdType = AdTypes.CPOverAll;
        } else {
            cpAdType = AdTypes.None;
        }
    }

    public void ShowLevelEndAd() {

    }

    public void ClickMainMenuAd() {
        Debug.Log("NORRELIATapdaqHandler: Clicked Overall MainMenu");

        TapdaqManager.Instance.CrosspromotionAction("GetItNow", AdTypes.CPOverAll);
        CloseMenuAd();
    }
    public void ClickLevelEndAd() {
        if (cpAdType == AdTypes.CPCategory) {
            Debug.Log("NORRELIATapdaqHandler: Clicked Category LevelEnd");
            TapdaqManager.Instance.CrosspromotionAction("GetItNow", AdTypes.CPCategory);
        } else if (cpAdType == AdTypes.CPOverAll) {
            Debug.Log("NORRELIATapdaqHandler: Clicked Overall LevelEnd");
            TapdaqManager.Instance.CrosspromotionAction("GetItNow", AdTypes.CPOverAll);
        }
        // The panel is hidden whatever type was reported.
        levelEndCPObject.SetActive(false);
    }

    public void CloseMenuAd() {
        isMenuAdHidden = true;
        mainMenuCPObject.SetActive(false);
    }

    public void CloseAd(GameObject adObject) {
        adObject.SetActive(false);


        // Cancel reports the type from the last level-end choice, not the object that was passed
        // in.
        if (cpAdType == AdTypes.CPCategory) {
            Debug.Log("NORRELIATapdaqHandler: Cancel Category LevelEnd");
            TapdaqManager.Instance.CrosspromotionAction("Cancel", AdTypes.CPCategory);
        } else if (cpAdType == AdTypes.CPOverAll) {
            Debug.Log("NORRELIATapdaqHandler: Cancel Overall LevelEnd");

            TapdaqManager.Instance.CrosspromotionAction("Cancel", AdTypes.CPOverAll);
        }
    }

    public void ShowCrossPromotionOnNoInventory(int currentLevel) {
        // Runs only when neither a video nor an interstitial is loaded and the level is on neither
        // list.
        if (!TapdaqManager.IsVideoAdLoaded && !TapdaqManager.IsInterstitialAdLoaded && !(categoryAtLevel + ",").Contains(string.Format("{0:00},", currentLevel)) && !(overallAtLevel + ",").Contains(string.Format("{0:00},", currentLevel))) {
            // With CP_Range 3 and NoOfCPType 2: levels 1–3 give 0 (overall), 4–6 give 1
            // (category), 7–9 give 2 % 2 = 0 (overall). cpAdType is set even if nothing was shown.
            if (((currentLevel - 1) / CP_Range) % NoOfCPType == 0) {
                ShowOverallLevelEnd();
                cpAdType = AdTypes.CPOverAll;
            } else {
                ShowCategoryLevelEnd();
                cpAdType = AdTypes.CPCategory;
            }
        }
    }

    public void LoadAd(int currentLevel) {

    }

    public void ShowAd() {

    }
}
