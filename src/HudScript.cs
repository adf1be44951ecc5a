using UnityEngine;
using System.Collections;

public class HudScript : MonoBehaviour
{

    #region events

    public static event System.Action OnShieldPressed;
    public static event System.Action OnRefillBtnPressed;
    #endregion

    #region References

    public tk2dCamera hudCamera;
    public PlayerScript player;
    public AirStrikeScript airstrike;
    public PowerMineScript mine;
    public GameObject distaceShot, headShot, CivilianWarning;
    public GameObject wingShot;
    public TextMesh missionTitle, Objective, Target, Intel, WinMsg, FailMsg;
    public TextMesh txtCash, txtCoin, txtLvl;
    public TextMesh txtEnemyCount, txtEscapeCount;
    public GameObject HealthBar;
    public GameObject PowerBar;
    public tk2dSprite hBarSprite;
    public GameObject levelFailComplete;
    public TextMesh failReasonText, successText;
    public NewStoreScript store;

    public GameObject hudItems, gameItems;
    public GameObject aim;
    public GameObject TutorialPanel;

    #endregion

    #region UI Elements

    public GameObject pausePanel;
    public GameObject zoomScope;
    #endregion

    #region Private Variables
    private bool isSloMoAllowed = true;
    private bool isShieldOn, isAirstrikeOn;
    private float currentPower;
    private int pAirstrikePower, pMinesPower, pInvulPower;
    private GameplaySpecialOfferUIHandler specialOfferHandler;
    private bool gameovercalled;
    #endregion

    #region Audio Variables

    public AudioSource plusBtnSound;
    public AudioSource airstrikeLaunchSound;
    public AudioSource minePlotSound;
    private MouseLook mouseLook;
    #endregion
    public GameObject enemiesKilledBar;
    public EnemySpawnManager spawnManager;
    public Transform MissionDetailsDialog;
    public TextMesh SoundText;
    public Transform BreatherBar;
    public progressionlevelmanager _progressionlevelmanager;
    private DLC_Status_Loader StatusLoader;
    public void RecoilScope () {
        LeanTween.scale (zoomScope, Vector3.one * 1.3f, 0.1f).setUseEstimatedTime (true).setOnComplete (() => {
            LeanTween.scale (zoomScope, Vector3.one, 0.1f).setUseEstimatedTime (true);
        });
    }

    void OnEnable () {
        PlayerScript.OnShieldDisaled += onShieldDisabled;
        PlayerScript.OnGameOver += gameOver;
        ExitBehavior.OnGameOver += gameOver;
        AirStrikeScript.OnAirstrikeComplete += OnAirStrikeComplete;
        EnemyScript.OnEnemyKilled += OnEnemyKilled;
        FiringRangeDummy.OnDummyHit += OnDummyHit;
        NewStoreScript.OnStorePlayPressed += onStoreClosed;

        SingeltonBase<LeaderBoardManager>.Instance.GetPlayerScore ();
    }

    private void OnDisable () {
        PlayerScript.OnShieldDisaled -= onShieldDisabled;
        PlayerScript.OnGameOver -= gameOver;
        ExitBehavior.OnGameOver -= gameOver;
        AirStrikeScript.OnAirstrikeComplete -= OnAirStrikeComplete;
        EnemyScript.OnEnemyKilled -= OnEnemyKilled;
        FiringRangeDummy.OnDummyHit -= OnDummyHit;
        NewStoreScript.OnStorePlayPressed -= onStoreClosed;
    }

    public void BlockSloMo () {
        isSloMoAllowed = false;
    }
    public void AllowSloMo () {
        isSloMoAllowed = true;
    }
    private void OnSloMoPressed () {
        if (isSloMoAllowed) {
            if (Constants.Selected_Level - 1 == 2 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3 ()) {
                FindObjectOfType<Sniper3DGameplayTutorialManager> ().TutorialIsSlowMoPressed = true;
                Time.timeScale = 1f;
                SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + (Constants.Selected_Level - 1) + ":Tutorial:SlowTime");
                FindObjectOfType<Sniper3DGameplayTutorialManager> ().ForceElimination ();
            }

            mouseLook.StartSloMo ();
            BlockSloMo ();
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial ()) {
                FindObjectOfType<Sniper3DGameplayTutorialManager> ().slowMo ();
            }
        }
    }

    public void ShowMissionDetailDialog (bool show) {
        MissionDetailsDialog.gameObject.SetActive (show);
       
    }
    private void Awake () {
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC) {
            missionTitle.text = Constants.MissionTitle;
            Objective.text = Constants.ResolveTextSize (Constants.Objective, 22);
            Target.text = Constants.Target;
            Intel.text = Constants.ResolveTextSize (Constants.Intel, 28);
            WinMsg.text = Constants.WinMessage;
            FailMsg.text = Constants.FailMessage;
        } else if (Constants.Selected_Level > 3) {
            missionTitle.text = Constants.MissionTitle;
            Objective.text = Constants.ResolveTextSize (Constants.Objective, 22);
            Target.text = Constants.Target;
            Intel.text = Constants.ResolveTextSize (Constants.Intel, 28);
            WinMsg.text = Constants.WinMessage;
            FailMsg.text = Constants.FailMessage;
        }

    }
    private bool isValidLevel (int levelNum) {
        if (levelNum < Constants.maxDLCLevels) {
            return true;
        }
        return false;
    }

    private bool isGoingToDownloadAsset (int levelNum) {
        if (isValidLevel (levelNum)) {
            string assetName = "level" + levelNum + "_craft";
            if (StatusLoader == null) {
                StatusLoader = FindObjectOfType<DLC_Status_Loader> ();
            }
            if (StatusLoader.isAssetDownloaded (assetName)) {
                return false;
            }
            StatusLoader.DownloadAssetOnDemand (assetName);
            return true;
        }
        return false;
    }

    private void init_AssetDownload () {
        for (int i = 0; i < 3; i++) {
            if (isGoingToDownloadAsset (Constants.Selected_Level + i)) {
                break;
            }
        }
    }
    IEnumerator Start () {
        SingeltonBase<NORRELIATapdaqHandler>.Instance.RequestLevelEndAd (Constants.Selected_Level);
        Constants.MenuFromPause = false;
        Constants.LevelFail = false;
        if (SoundManager.GetInstance ()) {
            SoundManager.GetInstance ().Play (SoundManager.Sound.MENU_BG);
        }
        yield return new WaitForEndOfFrame ();
        PreferenceManager.NumberOfTimesGameIsPlayed++;

        Debug.Log ("Mopub load request to admanager");

        AdManager.RequestAdMobInterstitial ();

        AdManager.showChartBoost ();

        Invoke ("setCurrentSceneValue", 4.0f);

        setPowerValues ();
        updatePowerCapacity ();
        SetSoundText ();

        Constants.IsFirstBulletFired = false;
        mouseLook = FindObjectOfType<MouseLook> ();

        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":Details");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType + ":Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":Details");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType + ":Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":Details");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("MainMenu:Region2:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel + ":Details");
        }
        specialOfferHandler = FindObjectOfType<GameplaySpecialOfferUIHandler> ();
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss && SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel > 1) {
            specialOfferHandler.UpdateSpecialOfferUI ();
        }
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC) {
            init_AssetDownload ();
        }
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC && EnvironmentLoadingManager.GetInstance()._Environment.craftEnv != null) {
            EnvironmentLoadingManager.GetInstance ()._Environment.setCurrentEnv (true);
        }
        else{
            EnvironmentLoadingManager.GetInstance ()._Environment.setCurrentEnv (false);
        }

    }

    void setCurrentSceneValue () {
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
    }

    public void onStoreClosed () {
        Methods.resumeGame ();
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        resetPowers ();
        player.updatePlayerDetails ();

        aim.SetActive (true);
        updatePowerCapacity ();


    }

    public void updateHUD () {
        UpdateEnemyCountAndBar ();
        updateHealthBar ();

    }


    private void updatePowerCapacity () {
        currentPower = PreferenceManager.getPlayePower ();
        updatePowerBar ();
    }
    public void ShowCivilianWarning (bool show) {
        CivilianWarning.SetActive (show);
    }

    public void OnPausePressed () {
        Methods.pauseGame ();

    }
    public void OnResumePressed () {
        Methods.resumeGame ();
    }

    public void OnInvulPressed () {
        if (currentPower >= pInvulPower && !isShieldOn) {
            currentPower -= pInvulPower;
            updatePowerBar ();
            player.enableShield ();
            isShieldOn = true;
            Methods.playSound (plusBtnSound);

            if (!PreferenceManager.getGameTutorialShowin () && OnShieldPressed != null) {
                OnShieldPressed ();
            }
        }
    }
    public void OnAirStrikePressed () {
        if (currentPower >= pAirstrikePower && !isAirstrikeOn) {
            currentPower -= pAirstrikePower;
            updatePowerBar ();
            airstrike.launchStrike ();
            isAirstrikeOn = true;
            Methods.playSound (airstrikeLaunchSound);
        }
    }
    public void OnMinesPressed () {
        if (currentPower >= pMinesPower) {
            currentPower -= pMinesPower;
            updatePowerBar ();
            mine.deployMines ();
            Methods.playSound (minePlotSound);
        }
    }
    public void On3 () { }

    public void OnHealthBtnPressed () {
        if (Constants.getPlayerCoins () >= 1 && player.getHealth () < 100f) {
            Constants.decrementPlayerCoins (1);
            player.setHealth (100);
            UpdateCoin ();
            Methods.playSound (plusBtnSound);
        }
    }
    public void OnPowerUpBtnPressed () {
        Debug.Log ("Pressed");
        if (Constants.getPlayerCoins () >= 1 && currentPower < 100f) {
            currentPower = 100f;
            Constants.decrementPlayerCoins (1);
            updatePowerBar ();
            UpdateCoin ();
            Methods.playSound (plusBtnSound);

            if (!PreferenceManager.getGameTutorialShowin () && OnRefillBtnPressed != null) {
                OnRefillBtnPressed ();
            }
        }
    }


    void OnEnemyKilled () {
        UpdateEnemyCountAndBar ();
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial ()) {
            StartCoroutine (ContinueTutorial ());
        }
    }
    void OnDummyHit () {
        UpdateEnemyCountAndBar ();
    }


    IEnumerator ContinueTutorial () {
        yield return null;
    }

    void UpdateEnemyCountAndBar () {
        float fillAmount = 0;
        int totalEnemies = FindObjectOfType<Sniper3DEnemyHandler> ().totalEnemies;
        int playerKP = Constants.getLevelKP ();
        txtEnemyCount.text = playerKP + "/" + totalEnemies;
        fillAmount = (float)playerKP / totalEnemies;
        if (totalEnemies > 1000) {
            fillAmount = 0;
            txtEnemyCount.text = playerKP + "/" + "Infinity";
        }
        enemiesKilledBar.transform.localScale = new Vector3 (fillAmount, 1f, 1f);
    }
    void UpdateCoin () {
        Methods.UpdateText (txtCoin, Constants.getPlayerCoins ().ToString ());
    }

    void UpdateCash () {
        Methods.UpdateText (txtCash, Constants.getPlayerCash ().ToString ());
    }
    void OnAirStrikeComplete () {
        isAirstrikeOn = false;
    }
    void onShieldDisabled () {
        isShieldOn = false;
    }
    void updatePowerBar () {
        if (PowerBar) {
            float fillAmount = (currentPower / PreferenceManager.getPlayePower ());
            Vector3 scale = PowerBar.transform.localScale;
            PowerBar.transform.localScale = new Vector3 (fillAmount, scale.y, scale.z);
        }
    }

    public void updateHealthBar () {
        if (player && player.playerCurrentHealth > 0 && HealthBar) {
            float fillAmount = (player.playerCurrentHealth / player.MaxHealth);
            Vector3 scale = HealthBar.transform.localScale;
            HealthBar.transform.localScale = new Vector3 (fillAmount, scale.y, scale.z);
        }
    }
    void setPowerValues () {
        if (PreferenceManager.getAirStrikeLevel () > 12)
            pAirstrikePower = 99;
        else if (PreferenceManager.getAirStrikeLevel () > 12)
            pAirstrikePower = 66;
        else
            pAirstrikePower = 33;

        if (PreferenceManager.getInvisiabilityLevel () > 12)
            pInvulPower = 99;
        else if (PreferenceManager.getInvisiabilityLevel () > 12)
            pInvulPower = 66;
        else
            pInvulPower = 33;

        if (PreferenceManager.getMinesLevel () > 12)
            pMinesPower = 99;
        else if (PreferenceManager.getMinesLevel () > 12)
            pMinesPower = 66;
        else
            pMinesPower = 33;
    }

    public void resetPowers () {
        isAirstrikeOn = false;

    }

    public void gameOver () {

        Invoke ("gameOverFunctionality", 1.0f);
    }
    void gameOverFunctionality () {

        player.hitSprite.gameObject.SetActive (false);
        Constants.isGameOver = true;
        Constants.LevelFail = true;
        hudItems.SetActive (false);
        aim.SetActive (false);
        levelFailComplete.gameObject.SetActive (true);
        if (!gameovercalled) {
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
                SingeltonBase<SmartDiscountManager>.Instance.BossFailedTimes++;
            } else {
                SingeltonBase<SmartDiscountManager>.Instance.LevelFailedTimes++;
            }
            if (SingeltonBase<SmartDiscountManager>.Instance.LevelFailedTimes >= 2) {
                specialOfferHandler.UpdateSpecialOfferUI ();
                SingeltonBase<SmartDiscountManager>.Instance.LevelFailedTimes = 0;
            } else {
                if (SingeltonBase<SmartDiscountManager>.Instance.BossFailedTimes >= 1) {
                    if (SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen == 1)
                        specialOfferHandler.ShowTryGunOffer ();
                    else {
                        specialOfferHandler.UpdateSpecialOfferUI ();
                        SingeltonBase<SmartDiscountManager>.Instance.BossFailedTimes = 0;
                    }
                }
            }
            gameovercalled = true;
        }
        SoundManager.INSTANCE.StopSound (SoundManager.Sound.PANIC);
    }
    void InvokePause () {
        Methods.pauseGame ();
    }

    public void SetFailReasonText (string failReason) {
        failReasonText.text = Constants.ResolveTextSize (failReason, 30);
    }


    public void lvlComplete () {
        Invoke ("lvlCompleteFunctionality", 2.0f);

    }


    void lvlCompleteFunctionality () {

        player.hitSprite.gameObject.SetActive (false);
        Constants.isGameOver = false;
        hudItems.SetActive (false);
        aim.SetActive (false);
        levelFailComplete.gameObject.SetActive (true);
        if (SoundManager.INSTANCE) {
            SoundManager.INSTANCE.StopSound (SoundManager.Sound.PANIC);
        }
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
            SingeltonBase<SmartDiscountManager>.Instance.NormalMissionCompleteTimes++;
            if (SingeltonBase<SmartDiscountManager>.Instance.NormalMissionCompleteTimes > 2) {
                SingeltonBase<SmartDiscountManager>.Instance.NormalMissionCompleteTimes = 0;
                specialOfferHandler.UpdateSpecialOfferUI ();
            }
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
            if (SingeltonBase<SmartDiscountManager>.Instance.TryGunOfferActive == 1) {
                specialOfferHandler.UpdateSpecialOfferUI ();
            }
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
            SingeltonBase<SmartDiscountManager>.Instance.EndlessMissionCompleteTimes++;
            if (SingeltonBase<SmartDiscountManager>.Instance.EndlessMissionCompleteTimes > 1) {
                SingeltonBase<SmartDiscountManager>.Instance.EndlessMissionCompleteTimes = 0;
                specialOfferHandler.UpdateSpecialOfferUI ();
            }
        }
        if (SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen == 1) {
            SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen = 2;
        }

        if (SingeltonBase<SmartDiscountManager>.Instance.TryGunOfferActive == 1) {
            SingeltonBase<SmartDiscountManager>.Instance.TryGunOfferActive = 2;
            SingeltonBase<SmartDiscountManager>.Instance.GunShownInTryOffer = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId;
            SingeltonBase<SmartDiscountManager>.Instance.CalculateDiscountForCurrentGun ();
        }
    }

    public void disableLvlComplete () {
        levelFailComplete.gameObject.SetActive (false);
        aim.SetActive (true);
    }
    public void showStore () {
        Constants.StoreFromMenu = false;

        Constants.Current_Scene = Constants.Android_Scene.STORE;
        aim.SetActive (false);
        store.gameObject.SetActive (true);
    }

    public void ShowDistanceShot () {
    }
    public void ShowHeadShot () {
        headShot.SetActive (true);

        LeanTween.scale (headShot, new Vector2 (1.2f, 1.2f), 0.5f).setOnComplete (onHeadTextShowComplete);
    }

    public void ShowWingShot () {
        wingShot.SetActive (true);

        LeanTween.scale (wingShot, new Vector2 (1.2f, 1.2f), 0.5f).setOnComplete (onWingTextShowComplete);
    }


    void onDistanceTextShowComplete () {
        LeanTween.scale (distaceShot, new Vector2 (1f, 1f), 0.4f);
        distaceShot.SetActive (false);
    }
    void onHeadTextShowComplete () {
        LeanTween.scale (headShot, new Vector2 (1f, 1f), 0.4f);
        headShot.SetActive (false);
    }
    void onWingTextShowComplete () {
        LeanTween.scale (wingShot, new Vector2 (1f, 1f), 0.4f);
        wingShot.SetActive (false);
    }
    public void onBackPause () {
        aim.SetActive (false);
        Methods.pauseGame ();
        hudItems.SetActive (false);
        pausePanel.SetActive (true);
        player.hitSprite.gameObject.SetActive (false);
        player.GameItems.SetActive (false);

        sounds = FindObjectsOfType<AudioSource> ();
        ActualVolumes = new float[sounds.Length];
        for (int i = 0; i < sounds.Length; i++) {
            ActualVolumes[i] = sounds[i].volume;
            sounds[i].volume = 0;
        }
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":Pause");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":Pause");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":Pause");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC) {

        }
    }
    public void OnSound () {
        var status = PreferenceManager.getSoundStatus ();
        PreferenceManager.setSoundStatus (!status);
        status = !status;
        if (status)
            SoundText.text = "Sound/On";
        else
            SoundText.text = "Sound/Off";
    }
    void SetSoundText () {
        if (PreferenceManager.getSoundStatus ())
            SoundText.text = "Sound/On";
        else
            SoundText.text = "Sound/Off";
    }
    void ShowAdd () {
        Debug.Log ("Mopub show request to admanager");

        AdManager.ShowAdmonInterstitial ();
    }

    private AudioSource[] sounds;
    private float[] ActualVolumes;
    public void onPauseYes () {

        for (int i = 0; i < sounds.Length; i++) {
            if (sounds[i] != null)
                sounds[i].volume = ActualVolumes[i];
        }
        Constants.MenuFromPause = true;
        ShowAdd ();
        if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo) {
            Constants.hasPlayedWithPromo = true;
            Constants.isComingFromGameplay = true;
        }
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":Pause:Back");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":Pause:Back");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":Pause:Back");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC) {

        }
        Methods.resumeGame ();
        SwitchScreenScript.Target = "Menu";
        Application.LoadLevel ("LoadingScene");
    }

    public void onPauseNo () {
        if (!zoomScope.activeSelf)
            aim.SetActive (true);
        Methods.resumeGame ();

#if !UNITY_EDITOR
		disableEnableHudCamera();
		#endif
        player.GameItems.SetActive (true);
        hudItems.SetActive (true);
        pausePanel.SetActive (false);
        for (int i = 0; i < sounds.Length; i++) {
            if (sounds[i] != null)
                sounds[i].volume = ActualVolumes[i];
        }
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":Pause:Resume");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":Pause:Resume");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":Pause:Resume");
        }
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC) {

        }
    }



    public void disableEnableHudCamera () {
        hudCamera.enabled = false;
        hudCamera.enabled = true;
        hudCamera.GetComponent<Camera> ().cullingMask |= 1 << LayerMask.NameToLayer ("HUDLayer");
    }

    private void OnApplicationQuit () {

        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":Home");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Boss:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":Home");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("Endless:Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":Home");
        } else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC) {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("MainMenu:Region2:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel + ":AppQuit");
        }
    }
}
