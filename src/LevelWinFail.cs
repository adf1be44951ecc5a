/*
 * Runs the end-of-level result screen: on enable it works out the level's cash, gold and kill
 * points, shows the win or fail visuals, records progress and achievements, logs analytics events
 * and reports the result to the server. OnEnable calls SetValues, which starts AnimateStats for
 * the count-up of the reward figures and ServerCallMissionComplete for the server sync; a
 * successful sync reveals the main screen and the matching background. Most state is shared
 * through static Constants fields and singleton managers, not fields of this class. OnNext and
 * OnMainMenu reset the shared level counters and load "LoadingScene" after setting
 * SwitchScreenScript.Target; OnRetry does the same through StartEnergyAnimation once a
 * mission-start sync succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Respawn;
using TalleTecDebug;
using UnityEngine;
using DebugManager = TalleTecDebug.DebugManager;

/// <summary>
/// Unity component for the result screen; Start and OnEnable begin its work, and the remaining
/// handlers change scene or restart the level.
/// </summary>
public class LevelWinFail : MonoBehaviour
{
    public GameObject Menu;
    /// <summary>
    /// Matched as a substring of the loaded scene name in SetValues: any scene whose name contains
    /// it grants one kill point, and every other scene grants zero.
    /// </summary>
    private const string TrainingLevel = "TrainingLevel";
    /// <summary>
    /// MainScreen and BottomArea go to position 1 only for boss level 1 when the try-gun flag is 1,
    /// and to position 0 otherwise, after a successful completion sync.
    /// </summary>
    public AnimateTweenUsingPositionArray MainScreen;
    public AnimateTweenUsingPositionArray BottomArea;

    /// <summary>
    /// Moved to position 1 after each server response is handled, in both the mission-start and the
    /// mission-complete sync.
    /// </summary>
    public AnimateTweenUsingPositionArray loadingScreen;
    public AnimateTweenUsingPositionArray innerScreen;
    public GameObject bgscreenWin;
    public GameObject bgscreenFail;
    /// <summary>
    /// Shows the server's message when a sync fails; its action either calls OnRetry or restarts
    /// ServerCallMissionComplete.
    /// </summary>
    public ErrorScreenHandler errorScreen;
    /// <summary>
    /// CashReward, HeadShots and TotalReward receive integer strings in SetValues, which
    /// AnimateStats parses back with Convert.ToInt32, so their text must stay plain integers.
    /// </summary>
    public TextMesh CashReward;
    public TextMesh HeadShots;
    /// <summary>
    /// Never written in this class, yet AnimateStats parses its text with Convert.ToInt32, so it
    /// must already hold an integer string.
    /// </summary>
    public TextMesh WingShots;
    public TextMesh TotalReward;
    public TextMesh Message;
    /// <summary>
    /// Filled from the cached server data once the completion sync succeeds.
    /// </summary>
    public TextMesh totalKP;
    public TextMesh earnedKP;
    public GameObject WinTitle;
    public GameObject LoseTitle;
    public GameObject MenuButton;
    public GameObject MoreGamesButton;
    public GameObject NextButton;
    public GameObject HudItems;
    public GameObject GameItems;

    /// <summary>
    /// Optional badge that shows the energy cost of a retry; every use is null-checked.
    /// </summary>
    public GameObject EnergyAnimation;
    public TextMesh EnergyText;
    /// <summary>
    /// Movement is disabled on enable, so the player cannot move while the result screen is up.
    /// </summary>
    public MouseLook ControlScript;

    /// <summary>
    /// BiteMark and BloodShed go to position 0 when the player dies and to position 1 when
    /// ShowLevelWinFail runs after waitTime.
    /// </summary>
    public AnimateTweenUsingPositionArray BiteMark;
    public AnimateTweenUsingPositionArray BloodShed;

    /// <summary>
    /// Optional; when assigned it is moved to position 0 on each enable.
    /// </summary>
    public AnimateTweenUsingPositionArray _leaderboard;
    /// <summary>
    /// Set to the level cash on a fail, and Constants.Level_XP is derived from it.
    /// </summary>
    private int reward;
    private int xp;
    /// <summary>
    /// Receives the animated "Saving"/"Loading" dots from LoadingAnim.
    /// </summary>
    public TextMesh connectingScreenTxt;

    /// <summary>
    /// Seconds before ShowLevelWinFail runs on a game over: 4 after a bite death, 2 otherwise.
    /// ServerCallMissionComplete waits this long as well.
    /// </summary>
    private float waitTime = 4f;

    //Gamewin Fail UI
    
    public Transform[] WinContextComponents;
    /// <summary>
    /// WinContextComponents and FailContextComponents are always switched in opposite directions,
    /// so only one group is visible at a time.
    /// </summary>
    public Transform[] FailContextComponents;
    /// <summary>
    /// LoadingAnim reads this on every step, so switching it to "Loading" before a retry sync shows
    /// up at the next dot.
    /// </summary>
    private string messageToShowOnConnectionScreen = "Saving";
    
    /// <summary>
    /// Dialogue shown on a fail only when the promo-weapon conditions in the completion callback
    /// hold.
    /// </summary>
    public AnimateTweenUsingPositionArray retryOnlyDialouge;
    /// <summary>
    /// Set true in SetValues when getLevelKP returns zero.
    /// </summary>
    private bool IsMissionAFailure = false;
        //Extended Dialouge Missioncash Animation
    
    public AnimateTweenUsingPositionArray MissionCash;
    /// <summary>
    /// MissionCash and HeadShotCash are tweens whose completion callbacks chain the two stages of
    /// the total-reward count-up in AnimateStats.
    /// </summary>
    public AnimateTweenUsingPositionArray HeadShotCash;
    

    // Use this for initialization
    void Start()
    {
        // On first activation Unity runs OnEnable before Start, so SetValues has already run by
        // the time this coroutine and the ad calls start.
        StartCoroutine(LoadingAnim());
        SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowLevelEndAd();
        SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowCrossPromotionOnNoInventory(Constants.Selected_Level - 1);

    }


    void Update()
    {
    }

    void ShowTapdaq()
    {
       
    }

    void HideWinFailTapdaq()
    {
      
    }

    IEnumerator ShowLevelWinFailTapdaq()
    {
        yield return new WaitForSeconds(1.5F);
        
    }

    IEnumerator ShowCompleteTapdaq()
    {
        yield return new WaitForSeconds(1.5F);
       
    }
    
    /// <summary>
    /// Cycles the message through one, two and three dots, one second each (for example "Saving.",
    /// "Saving..", "Saving..."), and loops until Unity stops the coroutine. When the text is not
    /// assigned, each step yields a single frame so the endless loop still returns control every
    /// frame.
    /// </summary>
    private IEnumerator LoadingAnim()
    {       
        while (true)
        {
            if (connectingScreenTxt != null) {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
                yield return new WaitForSeconds(1f);
            } else {
                yield return null;
            }
                
            if (connectingScreenTxt != null) {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
                yield return new WaitForSeconds(1f);
            } else {
                yield return null;
            }
                       
            if (connectingScreenTxt != null) {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
                yield return new WaitForSeconds(1f);
            } else {
                yield return null;
            }
        }
    }
    
    

    /// <summary>
    /// Runs whenever the result screen is enabled: it marks the current scene, freezes gameplay
    /// input, fills the result values, and on a game over plays the death overlays.
    /// </summary>
    void OnEnable()
    {
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        if (Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo)
        {
            Constants.hasPlayedWithPromo = true;
        }
        
        Methods.resumeGame();
        // Adds one hunt per enable; SetValues submits this count to the leaderboard at its end.
        PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
        HudItems.SetActive(false);
        GameItems.SetActive(false);
        ControlScript.isMovementDisabled = true;
        Constants.BeginPressed = false;

        // Runs before waitTime is set below. ServerCallMissionComplete reads waitTime only after
        // yielding, and by then the branches below have set it.
        SetValues();
        
        // Relies on Unity's object truth test, so an unassigned or destroyed leaderboard is
        // skipped.
        if (_leaderboard)
        {
            _leaderboard.MoveToPostion(0);
        }

        if (Constants.isGameOver)
        {
            // A bite death shows the bite mark at once and the blood after 0.5 s, then waits 4 s;
            // any other death shows the blood at once and waits 2 s.
            if (Constants.isDeadByBite)
            {
                Constants.isDeadByBite = false;
                BiteMark.MoveToPostion(0, false, 0f);
                BloodShed.MoveToPostion(0, false, .5f);
                waitTime = 4f;
            }
            else
            {
                BloodShed.MoveToPostion(0, false, 0f);
                waitTime = 2f;
            }


            // Invoke looks the method up by its name string, so renaming ShowLevelWinFail stops
            // this delayed call from reaching it.
            Invoke("ShowLevelWinFail", waitTime);
        }
    }

    /// <summary>
    /// Moves both death overlays to their second position once the death delay ends.
    /// </summary>
    void ShowLevelWinFail()
    {
        BiteMark.MoveToPostion(1, false, 0f);
        BloodShed.MoveToPostion(1, false, 0f);
    }

    void ShowAdd()
    {
        Debug.Log("Mopub show request to admanager");
        AdManager.ShowAdmonInterstitial();
    }

    /// <summary>
    /// Leaves the result screen for the menu: it clears the level counters, sets the flags the menu
    /// reads for the return path, logs analytics, and loads the menu through LoadingScene.
    /// </summary>
    void OnMainMenu()
    {
        HideWinFailTapdaq();
        ShowAdd();
        Constants.reset();
        Constants.Total_Dragons = Constants.KIll_count_dragons = Constants.WingShots = Constants.HeadShots = 0;
       
        // With the tutorial not yet shown, the tutorial flag is set; otherwise the gameplay flag
        // is set only when the suggestion screen or the promo weapon applies, and in any other
        // case neither flag changes.
        if (!PreferenceManager.getGameTutorialShowin())
            Constants.isComingFromTutorial = true;
        else if (Constants.shoulShowSuggestionScreen || Constants.hasPlayedWithPromo)
            Constants.isComingFromGameplay = true;
        
        
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Menu",  ":Play");
       
        
        // Fail events are logged per level type, each with its own level counter; the DLC event
        // below is logged whether or not the level failed.
        if (Constants.LevelFail == true)
        {
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                LevelInfoManager.LevelType.Missions)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" +
                                                                 SingeltonBase<LevelInfoManager>.Instance
                                                                     .SelectedSniperLevel
                                                                 + ":Fail:Menu");
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" +
                                                                 SingeltonBase<LevelInfoManager>.Instance
                                                                     .SelectedBossLevel
                                                                 + ":Fail:Menu");
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                     LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" +
                                                                 SingeltonBase<LevelInfoManager>.Instance
                                                                     .TimesPlayedEndlessLevel
                                                                 + ":Fail:Menu");
            }
        }


        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
            LevelInfoManager.LevelType.DLC)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Mission" +
                                                             Constants.Selected_Level
                                                             + ":Complete:Home");
        }

        // The target is assigned before LoadLevel, the same order used by every scene change in
        // this class.
        SwitchScreenScript.Target = "Menu";
        Application.LoadLevel("LoadingScene");
    }
    /// <summary>
    /// Plays the energy-cost badge for a retry, then asks the server to start the mission again.
    /// After one second it hides the badge, resets the level counters, checks energy a second time
    /// and calls SyncMissionStart. Success spends energy and reloads the current scene;
    /// NotEnoughEnergy or a failed second energy check falls back to OnNext; any other code shows
    /// the error screen, whose action calls OnRetry again.
    /// </summary>
    private IEnumerator StartEnergyAnimation()
    {
        if (EnergyAnimation)
        {
            EnergyAnimation.SetActive(true);
        }
        // Boss levels show a cost of 2, every other type a cost of 1.
        if(SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
        {
            if (EnergyText)
            {
                EnergyText.text = "-2";
            }
        }
        else if (EnergyText)
        {
            EnergyText.text = "-1";
        }
        if (EnergyAnimation)
        {
            // Tweens the badge to local position (0, 110, -1) over one second, matching the wait
            // that follows.
            LeanTween.moveLocal(
                EnergyAnimation,
                new Vector3(0,110f,-1f),
                1f);
        }
        yield return new WaitForSeconds(1f);
        // An exception in this block is only logged, and the coroutine ends without changing
        // scene.
        try
        {
            if (EnergyAnimation)
            {
                EnergyAnimation.SetActive(false);
            }
            ShowAdd();
            Constants.reset();
            Constants.Total_Dragons = Constants.KIll_count_dragons = Constants.WingShots = Constants.HeadShots = 0;
            
            
            // The Retry marker is added at most once per flow string, so repeated retries do not
            // stack it.
            if (!Constants.EventFlowString.Contains("Retry"))
                Constants.AppendIfContainsAndLog(ref Constants.EventFlowString, ":Retry", "FreeDialogue");

            // Checked again here because energy may have changed during the one-second animation.
            if (EnergyManager.HasEnoughEnergyToPlay())
            {
                messageToShowOnConnectionScreen = "Loading";
                ServerCallHandler.SyncMissionStart(
                    this,
                    EnergyManager.EnergyValue,
                    HealthManager.HealthValue,
                    3f,
                    1,
                    Constants.Selected_Level,
                    (code, msg) =>
                    {
                        switch (code)
                        {
                            case ServerConstants.ResponceStatusCodes.Success:
                                {
                                        EnergyManager.UseEnergy();
                                        Constants.Bullet_Fired = 0;
                                        // Targets the currently loaded scene, so the same level is
                                        // replayed.
                                        SwitchScreenScript.Target = Application.loadedLevelName;
                                        Application.LoadLevel("LoadingScene");
                                }
                                break;
                            // The server's energy verdict leads to the same path as the local
                            // energy check failing.
                            case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
                                    OnNext();
                                    break;
                            default:
                                {
                                    errorScreen.ShowErrorScreen(msg, () =>
                                    {
                                        OnRetry();
                                    });
                                }
                                break;
                        }
                        // Runs for every response code after it is handled, so the loading screen
                        // moves out on success and on error alike.
                        loadingScreen.MoveToPostion(1);
                    });
            }
            else
            {
                OnNext();
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
        
    }

    /// <summary>
    /// Starts the retry only when there is enough energy; without it nothing changes on screen, but
    /// the fail analytics below are still logged.
    /// </summary>
    void OnRetry()
    {
        HideWinFailTapdaq();
        if (EnergyManager.HasEnoughEnergyToPlay())
        {
            StartCoroutine(StartEnergyAnimation());
        }

        // Only a failed level logs retry events; the DLC label is logged on this path too.
        if (Constants.LevelFail == true)
        {
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                LevelInfoManager.LevelType.Missions)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" +
                                                                 SingeltonBase<LevelInfoManager>.Instance
                                                                     .SelectedSniperLevel
                                                                 + ":Fail:Retry");
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" +
                                                                 SingeltonBase<LevelInfoManager>.Instance
                                                                     .SelectedBossLevel
                                                                 + ":Fail:Retry");
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                     LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" +
                                                                 SingeltonBase<LevelInfoManager>.Instance
                                                                     .TimesPlayedEndlessLevel
                                                                 + ":Fail:Retry");
            }
            else if(SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Mission" +
                                                                 Constants.Selected_Level
                                                                 + ":Complete:Retry");
            }
        }
    }

    /// <summary>
    /// Public entry point for restarting; it behaves exactly like OnRetry.
    /// </summary>
    public void RestartMission()
    {
        OnRetry();
    }

    void OnMoreGames()
    {
    }


    /// <summary>
    /// Moves on from the result screen: it resets the counters, logs analytics, and picks the next
    /// scene from the selected level.
    /// </summary>
    void OnNext()
    {
        HideWinFailTapdaq();
        ShowAdd();
        Constants.reset();
        Constants.Total_Dragons = Constants.KIll_count_dragons = Constants.WingShots = Constants.HeadShots = 0;
        
        // Unlike OnMainMenu, the gameplay flag is set whenever the tutorial has been shown, with
        // no further condition.
        if (!PreferenceManager.getGameTutorialShowin())
            Constants.isComingFromTutorial = true;
        else
            Constants.isComingFromGameplay = true;
        
        Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":Next", "TutorialComplete");
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Next", ":Play");

        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
            LevelInfoManager.LevelType.DLC)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Mission" +
                                                             Constants.Selected_Level
                                                             + ":Complete:Next");
        }
        else
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level +
                                                             ":Victory:Next");
        }

        // Levels up to 2 load their own scene and then advance the selected level: with
        // Selected_Level 2, the target is "Level2" (or "DLC_Level" with prefab "level2_craft" for
        // DLC) and Selected_Level becomes 3. Higher levels return to the menu.
        if (Constants.Selected_Level <= 2)
        {
            SwitchScreenScript.Target = "Level" + Constants.Selected_Level;
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                LevelInfoManager.LevelType.DLC)
            {
                Constants.DLC_target_prefab = "level" + Constants.Selected_Level + "_craft";
                SwitchScreenScript.Target = "DLC_Level";
            }
            
            // The increment comes after the target and prefab names are built, so both use the
            // value before it.
            Constants.Selected_Level++;
        }
        else
        {
            SwitchScreenScript.Target = "Menu";
        }
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Works out the rewards and records the outcome. Cash comes from getLevelCash and is
    /// multiplied by 4 for boss levels (500 becomes 2000); gold is floor(cash / 200), so 2000 gives
    /// 10 and 350 gives 1. Kill points earned start from getLevelKP and drop to zero for the first
    /// tutorial run, an already finished level, or a game over. The figures then go to the text
    /// fields, AnimateStats and ServerCallMissionComplete.
    /// </summary>
    void SetValues()
    {
     
        int cash = Constants.getLevelCash();
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
        {
            cash *= 4;
        }
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions &&
            Constants.Selected_Level >= 3)
        {
            PreferenceManager.HasUserPlayedLevels = true;
        }
        int gold = Mathf.FloorToInt(cash / 200f);
        int killPoints;
        if (Application.loadedLevelName.Contains(TrainingLevel))
        {
            killPoints = 1;
        }
        else
        {
            killPoints = 0;
        }

        int killPointsEarned = Constants.getLevelKP();

        // Tested before the tutorial and finished-level checks below can force the value to zero,
        // so only a zero from getLevelKP sets this flag.
        if (killPointsEarned == 0)
            IsMissionAFailure = true;
        
        // Selected_Level - 1 equal to 1 or 2 marks the second or third gameplay tutorial as done,
        // each only once.
        if (Constants.Selected_Level - 1 == 1 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(true);
        
        if(Constants.Selected_Level - 1 == 2 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);

        // The first time through, this marks both the gameplay and menu tutorials done, logs the
        // completion events, and grants no kill points for that run.
        if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() == false)
        {
            killPointsEarned = 0;
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
            
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
            
            Constants.EventTutorialString += ":TutorialComplete";
            Constants.LogGAEvent (Constants.EventTutorialString);
            Constants.EventTutorialFinish = "TutorialComplete";
            Constants.LogGAEvent (Constants.EventTutorialFinish);
        }

        // A level already recorded as finished earns no kill points; the completion callback
        // records Missions wins with SetHasFinishedLevel, so a replay gets zero.
        if (PreferenceManager.GetHasFinishedLevel(Constants.Selected_Level))
        {
            killPointsEarned = 0;
        }

        Debug.Log("Cash : " + cash);
        Debug.Log("Gold : " + gold);
        Debug.Log("KillPoints : " + killPoints);

        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
            LevelInfoManager.LevelType.DLC)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Mission" +
                                                             SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel
                                                             + ":Complete:Complete");
        }
        


        // Fail path: shows the fail components, logs failure analytics for non-negative levels,
        // and resets the previous status of boss or endless levels to 0.
        if (Constants.isGameOver)
        {
            foreach (var tr in WinContextComponents)
            {
                tr.gameObject.SetActive(false);
            }
            foreach (var tr in FailContextComponents)
            {
                tr.gameObject.SetActive(true);
            }
            if (Constants.Selected_Level < 0)
            {
            }
            else
            {
                if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                    LevelInfoManager.LevelType.DLC)
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Mission" +
                                                                     Constants.Selected_Level +
                                                                     ":Complete:Failure");
                }
                else
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level + ":Failure");
                    // The progression event names the level as Selected_Level - 1, while the
                    // design event above uses Selected_Level itself.
                    SingeltonBase<GAManager>.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Fail, "StickmanEnv", "Fail", "Mission" + (Constants.Selected_Level - 1), 0);
                }
            }
            
            Constants.shoulShowSuggestionScreen = true;
            LoseTitle.SetActive(true);
            WinTitle.SetActive(false);
            reward = cash;
            // XP is 0.5% of the cash, truncated: cash 1000 gives 5 XP, and cash 150 gives 0.
            Constants.Level_XP = (int)(reward * .005f);
            
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                LevelInfoManager.LevelType.Boss)
            {
                SingeltonBase<LevelInfoManager>.Instance.PrevBossMissionStatus = 0;
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                     LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<LevelInfoManager>.Instance.PrevEndlessMissionStatus = 0;
            }
        }
        else
        {
            // Win path: logs success analytics, shows the win visuals, advances the stored
            // progress and unlocks achievements.
            if (Constants.Selected_Level < 0)
            {
            }
            else
            {
                if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                    LevelInfoManager.LevelType.DLC)
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Mission" +
                                                                     SingeltonBase<LevelInfoManager>.Instance
                                                                         .SelectedDLCLevel
                                                                     + ":Complete:Success");
                }
                else
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + Constants.Selected_Level + ":Success");
                    SingeltonBase<GAManager>.Instance.LogProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, "StickmanEnv", "Success", "Mission" + (Constants.Selected_Level - 1), 0);
                }
            }
            

            LoseTitle.SetActive(false);
            WinTitle.SetActive(true);
            MenuButton.SetActive(true);
            foreach (var tr in WinContextComponents)
            {
                tr.gameObject.SetActive(true);
            }
            foreach (var tr in FailContextComponents)
            {
                tr.gameObject.SetActive(false);
            }
            Constants.shoulShowSuggestionScreen = false;
            // Stored progress moves on only when the played level equals the stored level number,
            // that number is not 31, and the level is positive. With stored 5 and selected 5 the
            // stored value becomes 6, while replaying level 3 leaves it unchanged. Achievements
            // unlock at levels 2, 15 and 30.
            if (PreferenceManager.getLevelNumber() != 31 && Constants.Selected_Level == PreferenceManager.getLevelNumber() &&
                Constants.Selected_Level > 0)
            {
                PreferenceManager.setLevelNumber(Constants.Selected_Level + 1);
                switch (Constants.Selected_Level)
                {
                    case 2:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_2");
                        break;
                    case 15:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_15");
                        break;
                    case 30:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_30");
                        break;
                }
            }
            else if (Constants.Selected_Level < 0)
            {
                // Negative levels count random hunts; the achievement switch reads the count after
                // the increment, so the second win unlocks the count-2 achievement.
                PreferenceManager.setRandomLevelNumber(PreferenceManager.getRandomLevelNumber() + 1);
                switch (PreferenceManager.getRandomLevelNumber())
                {
                    case 2:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_RANDOM_2");
                        break;
                    case 6:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_RANDOM_6");
                        break;
                    case 11:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_RANDOM_11");
                        break;
                    case 21:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_RANDOM_21");
                        break;
                    case 51:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_RANDOM_51");
                        break;
                }
            }
            else if (Constants.IsSpecialHunt && PreferenceManager.getSpecialLevelNumber() != 11 &&
                     Constants.Special_Selected_Level == PreferenceManager.getSpecialLevelNumber())
            {
                // Reached only when neither branch above applies. A special hunt advances the
                // stored special level while it is not 11 and matches the selected one; the
                // achievement switch uses the selected special level (1, 5 or 10), not the new
                // stored value.
                PreferenceManager.setSpecialLevelNumber(PreferenceManager.getSpecialLevelNumber() + 1);
                switch (Constants.Special_Selected_Level)
                {
                    case 1:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_SPECIAL_1");
                        break;
                    case 5:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_SPECIAL_5");
                        break;
                    case 10:
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_SPECIAL_10");
                        break;
                }
            }

            // Missions, Endless and DLC all advance the selected level on a win.
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                    LevelInfoManager.LevelType.Missions ||
                SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                LevelInfoManager.LevelType.Endless ||
                SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                LevelInfoManager.LevelType.DLC
            )
            {
                SingeltonBase<LevelInfoManager>.Instance.IncrementSelectedLevel();
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                     LevelInfoManager.LevelType.Boss)
            {
                // A boss counts toward BossLevelsCompleted only the first time it is finished, so
                // replays do not raise the count.
                if (!PreferenceManager.GetHasFinishedBoss(SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel))
                {
                    SingeltonBase<LevelInfoManager>.Instance.BossLevelsCompleted++;
                    PreferenceManager.SetHasFinishedBoss(
                        SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel, true);
                }
            }
           
            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                LevelInfoManager.LevelType.Boss)
            {
                SingeltonBase<LevelInfoManager>.Instance.PrevBossMissionStatus = 1;
            }
            else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                     LevelInfoManager.LevelType.Endless)
            {
                SingeltonBase<LevelInfoManager>.Instance.PrevEndlessMissionStatus = 1;
                Sniper3DTutorialPreferenceManager.SetHasBeenThroughEndlessTutorial(true);
            }
        }

        // On a game over every cash figure shows 0 and cash itself is zeroed, so the server
        // receives no cash and no earned kill points. earnedKP still shows the scene kill point in
        // both branches.
        if (Constants.isGameOver)
        {
            CashReward.text = "0";
            HeadShots.text = "0";
            TotalReward.text = "0";
            Message.text = Constants.Level_Message;
            
            earnedKP.text = "+" + killPoints;
            killPointsEarned = 0;
            
            cash = 0;
            CashReward.text = cash.ToString();
        }
        else
        {
            CashReward.text = cash.ToString();
            HeadShots.text = (Constants.HeadShots*10).ToString();
            // Each headshot adds 10: cash 300 with 4 headshots shows "40" and a total of 340, and
            // 340 is what the server sync receives.
            cash = cash + (Constants.HeadShots*10);
            TotalReward.text = cash.ToString();
            Message.text = Constants.Level_Message;
           
            earnedKP.text = "+" + killPoints;
        }
        // Started only after all text fields are filled, since the coroutine parses them after its
        // two-second delay.
        StartCoroutine(AnimateStats());

        Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":LoadingStart", "TutorialComplete");

        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Result", ":Play");
        
        // The arguments line up with the parameters in order, so killPointsEarned arrives as
        // xpToGive and won is the inverse of isGameOver.
        StartCoroutine(ServerCallMissionComplete(cash, gold, killPoints, killPointsEarned, !(Constants.isGameOver)));
        // These read the stored totals, which the hunt increment in OnEnable has already raised.
        PlayServicesManager.SubmitScoreXP(PreferenceManager.getXP());
        PlayServicesManager.SubmitScoreKILLS(PreferenceManager.getKillShots());
        PlayServicesManager.SubmitScoreHUNTS(PreferenceManager.getHuntsNumber());
    }

    /// <summary>
    /// Reveals the reward figures one by one: it hides them, waits 2 s, then shows each in turn
    /// 0.25 s apart and counts it up from 0 to its parsed value over 0.2 s.
    /// </summary>
    IEnumerator AnimateStats()
    {
        CashReward.gameObject.SetActive(false);
        HeadShots.gameObject.SetActive(false);
        WingShots.gameObject.SetActive(false);
        TotalReward.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        CashReward.gameObject.SetActive(true);
        Constants.AnimateText(this, CashReward, 0f, Convert.ToInt32(CashReward.text), 0.2f);
        yield return new WaitForSeconds(0.25f);
        HeadShots.gameObject.SetActive(true);
        Constants.AnimateText(this, HeadShots, 0f, Convert.ToInt32(HeadShots.text), 0.2f);
        yield return new WaitForSeconds(0.25f);
        WingShots.gameObject.SetActive(true);
        Constants.AnimateText(this, WingShots, 0f, Convert.ToInt32(WingShots.text), 0.2f);
        yield return new WaitForSeconds(0.25f);
        // The final total is read before the text is reset to "0", since the count-up below starts
        // from zero.
        int total = Convert.ToInt32(TotalReward.text);
        TotalReward.text = "0";
        TotalReward.gameObject.SetActive(true);
        // When the MissionCash tween finishes, the total counts up to the cash value. When a
        // headshot bonus exists, the HeadShotCash tween then counts from cash to the full total:
        // with 300 and 40, 0 to 300, then 300 to 340. With no bonus the total already equals cash.
        MissionCash.MoveToPostion(0, true, 1f, () =>
        {
            Constants.AnimateText(this, TotalReward, 0f, Convert.ToInt32(CashReward.text), 0.2f);
            if (HeadShots.text != "0")
            {
                HeadShotCash.MoveToPostion(0, true, .3f, () =>
                {
                    Constants.AnimateText(this, TotalReward, Convert.ToInt32(CashReward.text), Convert.ToInt32(total), 0.2f);
                });
            }
        });
    }

    /// <summary>
    /// Sends the result to the server and then reveals the result screen. The local leaderboard
    /// score is raised by the cash before the request; on failure the error screen restarts this
    /// whole coroutine.
    /// </summary>
    IEnumerator ServerCallMissionComplete(int cashToGive, int goldToGive, int killPointsToGive, int xpToGive, bool won)
    {
        if (Constants.isGameOver)
        {
            // On a game over, played levels 9 and 12 (Selected_Level - 1) skip the wait. Every
            // other game over waits 1 s plus waitTime - 1 s, so 4 s in all after a bite death; a
            // win waits a single frame.
            if (Constants.Selected_Level - 1  == 9 || Constants.Selected_Level - 1 == 12)
            {
            }
                
            else
            {
                yield return new WaitForSeconds(1f);
                yield return new WaitForSeconds(waitTime - 1f);
            }
        }
        else
        {
            yield return null;
        }

        // Stored score plus this result's cash: a stored 1200 with cash 340 submits 1540 and
        // stores 1540.
        float totalScore = ServerPreference.GetLBScore() + cashToGive;
        
        // Stores this result's cash on the first RewardedVideoController found in the scene.
        FindObjectOfType<RewardedVideoController>().DoubleGold = cashToGive;
        
        LeaderBoardManager.Instance.OnAddScoreToLeaderBorad((long) totalScore);
        ServerPreference.AddLBScore(cashToGive);
               
        Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallSent", "TutorialComplete");
        ServerCallHandler.SyncMissionComplete(
            this,
            EnergyManager.EnergyValue,
            HealthManager.HealthValue,
            3f,
            killPointsToGive,
            xpToGive, 
            goldToGive,
            cashToGive,
            1,
            Constants.Selected_Level,
            (code, msg) =>
            {
                // An exception in the response handling is logged, and the loading screen move at
                // the end is skipped.
                try
                {
                    switch (code)
                    {
                        case ServerConstants.ResponceStatusCodes.Success:
                        {   
                            Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallReceiveSuccess", "TutorialComplete");
                            totalKP.text = Constants.CachedServerData_GangBO.killPoints.ToString();
                            // A Missions win is recorded as finished here, which makes later
                            // replays of that level earn no kill points in SetValues. Every event
                            // names the level counter minus 1.
                            if (won)
                            {
                                if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                                    LevelInfoManager.LevelType.Missions)
                                {
                                    PreferenceManager.SetHasFinishedLevel(Constants.Selected_Level, true);
                                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" +
                                                                                     (SingeltonBase<LevelInfoManager>
                                                                                          .Instance
                                                                                          .SelectedSniperLevel - 1)
                                                                                     + ":Success");
                                }
                                if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                                    LevelInfoManager.LevelType.Boss)
                                {
                                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" +
                                                                                     (SingeltonBase<LevelInfoManager>
                                                                                          .Instance
                                                                                          .SelectedBossLevel - 1)
                                                                                     + ":Success");
                                }
                                if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                                    LevelInfoManager.LevelType.Endless)
                                {
                                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" +
                                                                                     (SingeltonBase<LevelInfoManager>
                                                                                          .Instance
                                                                                          .TimesPlayedEndlessLevel -
                                                                                      1)
                                                                                     + ":Success");
                                }
                            }
                            else
                            {

                                if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                                    LevelInfoManager.LevelType.Missions)
                                {
                                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" +
                                                                                     (SingeltonBase<LevelInfoManager>
                                                                                          .Instance
                                                                                          .SelectedSniperLevel - 1)
                                                                                     + ":Fail");
                                }
                                if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                                    LevelInfoManager.LevelType.Boss)
                                {
                                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Boss:Mission" +
                                                                                     (SingeltonBase<LevelInfoManager>
                                                                                          .Instance
                                                                                          .SelectedBossLevel - 1)
                                                                                     + ":Fail");
                                }
                                if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                                    LevelInfoManager.LevelType.Endless)
                                {
                                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Endless:Mission" +
                                                                                     (SingeltonBase<LevelInfoManager>
                                                                                          .Instance
                                                                                          .TimesPlayedEndlessLevel -
                                                                                      1)
                                                                                     + ":Fail");
                                }


                                // On a fail, the promo dialogue needs a discounted weapon that is
                                // still locked, at least 11 experience points, the promo already
                                // shown, and getIsPromoShownTwice returning false.
                                if (Constants.discountedWeaponInfo != null && !Constants.getIsGunUnLocked((int) Constants.discountedWeaponInfo.id) &&
                                    Constants.CachedServerData_GangBO.experiencePoints >= 11 &&
                                    PreferenceManager.getIsPromoShown() && !PreferenceManager.getIsPromoShownTwice())
                                {
                                    Constants.shouldShowPromoWeapon = true;
                                    PreferenceManager.resetIsPromoShown();
                                    PreferenceManager.setIsPromoShownTwice();
                                    
                                    // Builds the flow string from the level type and the played
                                    // level: "Missions" with Selected_Level 6 gives
                                    // "Missions:Mission5:Fail", while the Survival type leaves out
                                    // the number and gives "Survival:Mission:Fail".
                                    Constants.EventFlowString = string.Format("{0}:Mission{1}:Fail", Constants.LevelType, 
                                        (
                                            !Constants.LevelType.Equals(
                                                Sniper3DLevelWindow.LevelType.Survival.ToString())
                                                ? (Constants.Selected_Level - 1).ToString()
                                                : string.Empty));
                                    
                                    
                                    // The FreeDialogue marker is added and reported only when the
                                    // dialogue exists to be shown.
                                    if (retryOnlyDialouge != null)
                                    {
                                        Constants.EventFlowString += ":FreeDialogue";
                                        Constants.ReportEventFlowString();
                                        retryOnlyDialouge.MoveToPostion(0);
                                    }
                                }

                            }


                            // Boss level 1 with the try-gun flag at 1 sends both panels to
                            // position 1; every other case uses position 0.
                            if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType ==
                                LevelInfoManager.LevelType.Boss &&
                                SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel == 1 &&
                                SingeltonBase<SmartDiscountManager>.Instance.ShouldShowTryGunScreen == 1)
                            {
                                BottomArea.MoveToPostion(1, false, 0.2f);
                                MainScreen.MoveToPostion(1, false, 0.6f);
                            }
                            else
                            {
                                BottomArea.MoveToPostion(0, false, 0.2f);
                                MainScreen.MoveToPostion(0, false, 0.6f);
                            }

                            if (Constants.isGameOver)
                            {
                                bgscreenFail.SetActive(true);
                                bgscreenWin.SetActive(false);
                            }
                            else
                            {
                                bgscreenWin.SetActive(true);
                                bgscreenFail.SetActive(false);
                            }

                            Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":LoadingEnd", "TutorialComplete");

                            break;
                        }
                        default:
                        {
                            // The error screen's action repeats the whole sync, so the score added
                            // for this try is taken back. The loading screen is still moved below,
                            // so it is not left covering the error.
                            ServerPreference.AddLBScore(-cashToGive);
                            Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":CallFail", "TutorialComplete");
                            errorScreen.ShowErrorScreen(msg, () =>
                            {
                                // The restarted coroutine repeats the initial delay and adds the
                                // cash back to the leaderboard score before sending again.
                                StartCoroutine(ServerCallMissionComplete(cashToGive, goldToGive, killPointsToGive,
                                    xpToGive, won));
                            });
                            
                           
                        }
                            break;
                    }
                    // Reached after either the success or the error branch, unless handling threw.
                    loadingScreen.MoveToPostion(1);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    
                }
            });
    }

}
