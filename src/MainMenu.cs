/*
 * Runs the main menu scene. It tracks the visible screen in currentView and slides panels on and
 * off with AnimateTweenUsingPositionArray.MoveToPostion, where index 0 is used to show a panel and
 * 1 to hide it. Start restores the settings labels, then picks the first screen from static
 * Constants flags left by the gameplay or tutorial scenes. Button handlers and the Escape or P key
 * in Update move between views, and OnBackButtonPressed maps each view to the one before it.
 * Starting a mission runs the energy check, then LoadGameAfterAllChecks (server sync), then
 * AllChecksSuccessfullLoadGameplay, which after three seconds calls loadGameplayScene to set
 * SwitchScreenScript.Target and load "LoadingScene".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using P31RestKit;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Object = System.Object;
using Random = UnityEngine.Random;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Achievement unlocked on the first Play press from a mission screen after arriving from the
	/// tutorial.
	/// </summary>
	private const string TutorialCompleteAchievementId = "YOUR_TUTORIAL_COMPLETE_ACHIEVEMENT_ID";

	public GameObject StorePrefab;
	public GameObject SigIn_Btn;
	public GameObject LevelSelectScreen;

	/// <summary>
	/// Start-screen bottom bar; shown on START and hidden when options or the mission list open.
	/// </summary>
	public AnimateTweenUsingPositionArray MainMenuBottomBar;

	public AnimateTweenUsingPositionArray StoreCategoryBottom;

	public Transform environmentCamera;
	public Animator anim;
	public float cameraRotSpeed = 10f;

	//UI screens components
	public AnimateTweenUsingPositionArray BackButton;
	public AnimateTweenUsingPositionArray OptionsMenu;
	public AnimateTweenUsingPositionArray BG;

	public AnimateTweenUsingPositionArray Main2, Energy, Health, Leaderboard, LevelsMain, LevelsTraining, LevelModes;
	/// <summary>
	/// Episode panels indexed by SelectedEpisode; OnSerialHuntPressed1 to 4 use indexes 0 to 3, so
	/// the array needs at least four entries.
	/// </summary>
	public AnimateTweenUsingPositionArray[] LevelsSerial;
	public AnimateTweenUsingPositionArray RateUs;
	public AnimateTweenUsingPositionArray LevelUp;
	public AnimateTweenUsingPositionArray StoreTitle;
	public AnimateTweenUsingPositionArray OffersButtons, GunsModel, CategoryUpgradeSection, MachineBottomBar, RifleBottomBar, SpecialBottomBar, UpgradeSectionBottomBar,
											UpgradeSectionUpgradePanel, UpgradeSectionTimer, UpgradeSectionButtons, ButtonsCategorySection;
	public AnimateTweenUsingPositionArray IAPScreen;
	public AnimateTweenUsingPositionArray SniperAlertText;
	public AnimateTweenUsingPositionArray ConnectingScreen;
	public ErrorScreenHandler errorScreen;
	public TextMesh connectingScreenTxt;
	/// <summary>
	/// Base text for the connecting screen; LoadingAnim appends one to three dots to it.
	/// </summary>
	private String messageToShowOnConnectionScreen = "Connecting";

	//Text
	public TextMesh coinCurrency;
	public TextMesh cashCurrency;
	public TextMesh levelNumber;
	public Transform levelBar;
	public Transform EnergyBar;
	/// <summary>
	/// levelUpScreenVal and levelUpScreenReward are filled by ShowLevelUpScreen; the three settings
	/// labels are written by Start and by the toggle handlers.
	/// </summary>
	public TextMesh levelUpScreenVal, levelUpScreenReward, soundLabel, musicLabel, notificationLabel, energyTime, healthTime;
	public GameObject[] energyBars;
	public GameObject[] healthBars;

	public GameObject SwapOutBtn;

	public GameObject MenuPlayerModel;

	public GameObject sparks;
	public ParticleEmitter[] fire;

	public AnimateTweenUsingPositionArray tutorialFlow1;
	public AnimateTweenUsingPositionArray tutorialFlow2, tutorialFlow4, tutorialFlow5;

	/// <summary>
	/// Values of currentView. OnBackButtonPressed has a branch for every value except START2's
	/// sub-cases, and START quits the application.
	/// </summary>
	public enum View
	{
		OPTIONS,
		START,
		START2,
		LEVELSMAIN,
		LEVELSSERIAL,
		LEVELMODES,
		LEVELSTRAINING,
		UPGRADE,
		STOREMAIN,
		StoreCategory
	}

	/// <summary>
	/// Value of selectedLevelType. The START2 back branch acts on SERIAL and RANDOM.
	/// </summary>
	public enum LevelType
	{
		SERIAL,
		RANDOM,
		SPECIAL
	}


	public View currentView = View.START;
	public LevelType selectedLevelType = LevelType.SERIAL;

	/// <summary>
	/// Overlay flags checked by Update's back key in a fixed order: energy, then health, then
	/// in-app screen, and only when none is set does ordinary back navigation run.
	/// </summary>
	private bool isEnergyView, isHealthView, isLeaderboardView;
	public bool isIAPView = false;

	public AudioSource energyRefillSound;
	public AudioSource energyConsumedSound;
	public AudioSource levelUpSound;

	//Leaderboard
	public TextMesh position, killCount;
	private int leaderboardStatus;

	public Sniper3DWeaponSuggestionScreen suggestionScreen;

	private LevelData data;
	/// <summary>
	/// While true, the back key in Update and OnBackButtonPressed do nothing. ItemSelected sets it
	/// for two seconds. The energy overlay, level-up screen and rate-us prompt set it until their
	/// own handlers clear it.
	/// </summary>
	private bool ignoreInput;
	private bool isOnConnectingScreen;
	private bool isShowingConnectingForLeaderboard;
	/// <summary>
	/// Becomes true once the gameplay scene load is scheduled. The mission-screen Play paths then
	/// return early, so a second load is never queued.
	/// </summary>
	private bool loadingEnergy;
	/// <summary>
	/// True from a passed energy check until the server replies. A second Play press in that window
	/// returns before logging or another request.
	/// </summary>
	private bool GA_HasStarted;
	private string LevelsType;
	/// <summary>
	/// Zero-based index into LevelsSerial, always one less than the Constants.CURRENT_EPISODE set
	/// beside it.
	/// </summary>
	private int SelectedEpisode;

	/// <summary>
	/// Sets the same guard that ItemSelected sets on a timer; a true value set here stays until
	/// something clears it.
	/// </summary>
	public void SetIgnoreInput(bool ignore)
	{
		ignoreInput = ignore;
	}

	/// <summary>
	/// Refreshes currency, music and the environment first, then chooses one of three entry paths:
	/// back from gameplay, from the tutorial, or a normal start. The tutorial path returns early
	/// and skips everything after the branch.
	/// </summary>
	void Start()
	{
		reloadCash();
		if (SoundManager.GetInstance())
		{
			SoundManager.GetInstance().Play(SoundManager.Sound.MENU_BG);
		}
		ServerPreference.GetXP();
		EnvironmentLoadingManager.GetInstance()._Environment.gameObject.SetActive(true);
		EnvironmentLoadingManager.GetInstance()._Environment.OnEnvironmentActivated();
		ReduceEnergyWithAnim();

		Constants.reset();

		data = Methods.loadAndGetLevelData(1, 1);


		// Started once here. The loop never ends by itself, so it runs as long as this component
		// stays active.
		StartCoroutine(LoadingAnim());

		if (PreferenceManager.getSoundStatus())
		{
			soundLabel.text = "Sounds / On";
			Methods.isSoundEnabled = true;
		}
		else
		{
			soundLabel.text = "Sounds / Off";
			Methods.isSoundEnabled = false;
		}

		if (PreferenceManager.getMusicStatus())
		{
			musicLabel.text = "Music / On";
			Methods.isMusicEnabled = true;
			Methods.playMusic(BG.GetComponent<AudioSource>());
		}
		else
		{
			musicLabel.text = "Music / Off";
			Methods.isMusicEnabled = false;
		}

		if (PreferenceManager.getNotificationStatus())
		{
			notificationLabel.text = "Notification / On";
		}
		else
		{
			notificationLabel.text = "Notification / Off";
		}

		// The rate-us prompt needs no rating yet and XP above 7, and it shows only when the
		// counter is even. The counter rises on each qualifying return, so values 0, 1, 2 give
		// show, skip, show: every other return.
		if (Constants.isComingFromGameplay)
		{
			Constants.getPlayerXp();
			if (!PreferenceManager.HasRatedUs && Constants.getPlayerXp() > 7)
			{
				if (Constants.ShouldRateUsShow % 2 == 0)
				{
					RateUs.MoveToPostion(0, false);
					ignoreInput = true;
				}
				Constants.ShouldRateUsShow++;
			}
		}

		// Returning from gameplay opens the mission list directly, as Play from START does.
		// Clearing isComingFromGameplay keeps a later Start from taking this path again.
		if (Constants.isComingFromGameplay)
		{
			Constants.AppendIfContainsAndLog(ref Constants.EventTutorialFinish, ":MissionScreen", "TutorialComplete");
			Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":MissionScreen", ":Play");
			Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Missions" + FindObjectOfType<Sniper3DLevelManager>().ReturnLevelForGA(), ":Play");

			Constants.isComingFromGameplay = false;
			Constants.LevelSwitchFromMenu = true;
			currentView = View.LEVELSMAIN;

			MainMenuBottomBar.MoveToPostion(1, false);
			BackButton.MoveToPostion(0, false, 1);
			// enableMenuModel is passed as the tween callback, so the mission model and buttons
			// appear only with the panel.
			LevelsMain.MoveToPostion(0, false, 0.5f, enableMenuModel);

			var levelWindowManager = FindObjectOfType<LevelWindowManager>();
			if (levelWindowManager != null)
			{
				//Completed Mission Scene
				{
					// A DLC selection opens the craft mission list; any other level type opens the
					// standard list. The same choice is repeated wherever the mission list is
					// shown.
					if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
					{
						levelWindowManager.OnGoToCraft_Missions();
					}
					else
					{
						levelWindowManager.OnGoToUSM_Missions();
					}
				}
			}

			Sniper3DLevelManager levelManager = FindObjectOfType<Sniper3DLevelManager>();
			levelManager.AvoidLockedLevelShow();

			levelManager.ScrollToCurrent();
			// BG covers the scene, so the rotating environment camera is switched off once the
			// tween ends. Returning to START switches it back on.
			BG.MoveToPostion(0, false, 0.25f, () =>
			{
				environmentCamera.gameObject.SetActive(false);
			});
		}
		else
		{
			// The tutorial entry shows the loadout panels and tutorial step 1 at once (zero
			// timing). It then returns before the XP bar, level-up, in-app, sign-in and kill-count
			// setup below.
			if (Constants.isComingFromTutorial)
			{
				Main2.MoveToPostion(0, false, 0);
				GunsModel.MoveToPostion(0, false, 0);
				CategoryUpgradeSection.MoveToPostion(0, false, 0);

				tutorialFlow1.gameObject.SetActive(true);
				tutorialFlow1.MoveToPostion(0, false, 0);

				BG.MoveToPostion(0, false, 0, () =>
				{
					environmentCamera.gameObject.SetActive(false);
				});

				BackButton.MoveToPostion(0, false, 1);
				reloadCash();
				LevelMainOut();
				return;
			}

			// The separator is added only when the flow string already has content: "" becomes
			// "MainMenu", while "X" becomes "X:MainMenu".
			MainMenuBottomBar.MoveToPostion(0, false, 0, () =>
			{
				enableFire();
				if (Constants.EventFlowString2.Equals(string.Empty))
					Constants.EventFlowString2 += "MainMenu";
				else
					Constants.EventFlowString2 += ":MainMenu";

				Constants.LogGAEvent(Constants.EventFlowString2);
			});
			ShowTapdaqMainMenuAd();
			LevelMainOut();
		}


		Constants.Current_Scene = Constants.Android_Scene.MENU;
		// Both start at 1 because ref arguments must be assigned before the call. getXP_LEVEL
		// overwrites them, and the bar width is total/needed, so 150 of 300 gives a scale of 0.5.
		int total = 1, needed = 1;
		int xpLevel = PreferenceManager.getXP_LEVEL(ref total, ref needed);
		levelNumber.text = xpLevel.ToString();
		LeanTween.scaleX(levelBar.gameObject, (float)total / needed, 1f);

		// The flag is cleared before the screen is shown, so the level-up screen appears only once
		// per level-up.
		if (Constants.ShouldShowLevelUp)
		{
			Constants.ShouldShowLevelUp = false;
			ShowLevelUpScreen(xpLevel);
		}

		InAppHandler.initialize();

		reloadCash();

		AdManager.HideAdmobBanner();

		// Silent sign-in is tried only for a player who logged in before. OnAuthCB hides the
		// sign-in button on success.
		if (PreferenceManager.HasLogIn)
			Social.localUser.Authenticate(OnAuthCB);

		LoadLeaderboard();


		killCount.text = Constants.CachedServerData_GangBO.killPoints.ToString();
	}

	/// <summary>
	/// Unlike Start, this first copies the XP from ServerPreference into the cached server data,
	/// then computes the level and bar from it.
	/// </summary>
	public void reloadXPBar()
	{
		int total = 1, needed = 1;
		Constants.CachedServerData_GangBO.experiencePoints = ServerPreference.GetXP();
		int xpLevel = PreferenceManager.getXP_LEVEL(ref total, ref needed);
		levelNumber.text = xpLevel.ToString();
		LeanTween.scaleX(levelBar.gameObject, (float)total / needed, 1f);
	}

	/// <summary>
	/// Shown on a normal start; hidden again by HideTapdaqMainMenuAd when Play, the energy overlay
	/// or the offers screen opens.
	/// </summary>
	public void ShowTapdaqMainMenuAd()
	{
		SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowOverAllMainMenuAd_fn();
	}

	public void HideTapdaqMainMenuAd()
	{
		SingeltonBase<NORRELIATapdaqHandler>.Instance.CloseMenuAd();
	}
	public bool IsStartScreen()
	{
		return currentView == View.START;
	}

	/// <summary>
	/// Hides the game-modes panel and its player-model camera without changing currentView.
	/// </summary>
	public void moveGameModesScreenAway()
	{
		LevelModes.MoveToPostion(1, false, 2f);
		LevelModes.gameObject.GetComponent<GameModes>().PlayerModelCamera.SetActive(false);
	}

	private void LoadLeaderboard()
	{
	}

	/// <summary>
	/// Blocks input for two seconds. CancelInvoke restarts the timer, so selections at t=0 and
	/// t=1.5 keep the guard set until t=3.5, instead of the first timer clearing it at t=2.
	/// </summary>
	public void ItemSelected()
	{
		ignoreInput = true;
		CancelInvoke("SelectionAnimationEnded");
		Invoke("SelectionAnimationEnded", 2);
	}

	private void SelectionAnimationEnded()
	{
		ignoreInput = false;
	}

	/// <summary>
	/// Cycles one, two and three dots, one second each. It rereads messageToShowOnConnectionScreen
	/// at every step, so a new message shows on the next tick. With no text mesh it yields a single
	/// frame, so the loop always yields.
	/// </summary>
	private IEnumerator LoadingAnim()
	{
		while (true)
		{
			if (connectingScreenTxt != null)
			{
				connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
				yield return new WaitForSeconds(1f);
			}
			else
			{
				yield return null;
			}
			if (connectingScreenTxt != null)
			{
				connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
				yield return new WaitForSeconds(1f);
			}
			else
			{
				yield return null;
			}
			if (connectingScreenTxt != null)
			{
				connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
				yield return new WaitForSeconds(1f);
			}
			else
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// isOnConnectingScreen makes Update ignore the back key until HideConnectingScreen runs.
	/// </summary>
	public void ShowConnectingScreen(string message)
	{
		messageToShowOnConnectionScreen = message;
		isOnConnectingScreen = true;
		ConnectingScreen.MoveToPostion(0, false);
	}

	public void HideConnectingScreen()
	{
		isOnConnectingScreen = false;
		ConnectingScreen.MoveToPostion(1, false);
	}

	void enableFire()
	{
		for (int i = 0; i < fire.Length; i++)
		{
		}
	}

	void disableFire()
	{
		for (int i = 0; i < fire.Length; i++)
		{
		}
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keep the static InAppHandler events from
	/// holding this component after it is disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased += updateCash;
	}


	void OnDisable()
	{
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
	}

	/// <summary>
	/// Turns the environment camera at cameraRotSpeed degrees per second and refreshes the energy
	/// text and bar every frame.
	/// </summary>
	void Update()
	{
		environmentCamera.Rotate(0, cameraRotSpeed * Time.deltaTime, 0);

		if (EnergyManager.EnergyPercentage == 1)
			energyTime.text = "is currently full";
		else
			energyTime.text = "will increase in " + ((int)(EnergyManager.TimeTillNextEnergy / 60) + 1) + " minutes";

		EnergyBar.localScale = new Vector3(EnergyManager.EnergyPercentage, 1, 1);

		//Check for back button press
		if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P))
		{
			// Both guards drop the key press entirely; it is not queued.
			if (isOnConnectingScreen || ignoreInput)
				return;

			Debug.Log("isIAp==" + isIAPView);

			if (isEnergyView)
			{
				isEnergyView = false;
				OnEnergyRefillCanceled();
			}
			else if (isHealthView)
			{
				isHealthView = false;
				OnHealthRefillCanceled();
			}
			else if (isIAPView)
			{
				isIAPView = false;
				IAPScreen.GetComponent<IAPScreenManager>().onBACK();
			}
			else
			{
				OnBackButtonPressed();
			}
		}
	}

	public void reloadCash()
	{
		coinCurrency.text = "" + Constants.getPlayerCoins();
		cashCurrency.text = "" + Constants.getPlayerCash();
	}
	/// <summary>
	/// A true status marks ads as removed and hides the banner; a false status is only logged.
	/// </summary>
	void AdStatus(bool status)
	{
		print("Ad Status = " + status);
		if (status)
		{
			PreferenceManager.AdsRemoved = true;
			AdManager.hideAdmob();
		}
	}
	void updateCash(int coins)
	{
		print("Coins bought" + coins);
		reloadCash();
	}
	/// <summary>
	/// Switches from the loadout (START2) to STOREMAIN, hides the loadout panels and brings in the
	/// store panels with rising timing values. The back key returns to START2.
	/// </summary>
	public void OnStoreButtonPressed()
	{
		ItemSelected();
		Constants.StoreFromMenu = true;
		SwapOutBtn.GetComponent<ScaleAnimation>().enabled = false;
		SniperAlertText.MoveToPostion(1, false);
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		currentView = View.STOREMAIN;
		disableFire();
		Main2.MoveToPostion(1, false);
		GunsModel.MoveToPostion(1, false);
		CategoryUpgradeSection.MoveToPostion(1, false);
		StoreCategoryBottom.MoveToPostion(0, false, 0.5f);
		StoreTitle.MoveToPostion(0, false, 0.6f);
		OffersButtons.MoveToPostion(0, false, 0.7f);

		Constants.EventFlowString = "Gunshop";
		Constants.ReportEventFlowString();
		Constants.EventFlowString2 += ":Gunshop";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventFlowString2);

		// During the tutorial, store entry moves the tutorial on from step 1 to step 2.
		if (Constants.isComingFromTutorial)
		{
			tutorialFlow1.MoveToPostion(1, true, 0.5f);

			tutorialFlow2.gameObject.SetActive(true);
			tutorialFlow2.MoveToPostion(0, false, 0.9f);
		}
	}

	/// <summary>
	/// Replaces the loadout's category section with the upgrade panels; back returns to START2.
	/// </summary>
	void OnUpgradePressed()
	{
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		currentView = View.UPGRADE;
		disableFire();
		Main2.MoveToPostion(1, false);

		CategoryUpgradeSection.MoveToPostion(1, false);
		UpgradeSectionBottomBar.MoveToPostion(0, false);
		UpgradeSectionUpgradePanel.MoveToPostion(0, false, 0.5f);
		UpgradeSectionTimer.MoveToPostion(0, false, 0.5f);
		UpgradeSectionButtons.MoveToPostion(0, false, 0.5f);
	}

	/// <summary>
	/// Interactive sign-in. On success it does what OnAuthCB does: stores the login, loads
	/// achievements and hides the sign-in button.
	/// </summary>
	public void OnLoginPressed()
	{
		Social.localUser.Authenticate((bool success) =>
			{
				if (success)
				{
					UnityEngine.Debug.Log("Log In successfull with google play games");
					PreferenceManager.HasLogIn = true;
					Social.LoadAchievements(OnLoadAC);

					SigIn_Btn.SetActive(false);
				}
				else
				{
					Debug.Log("Failed to sign in with Google Play Games.");
				}
			}
		);
	}

	public void OnAchievementsPressed()
	{
		PlayServicesManager.ShowAchievement();
	}

	void OnAuthCB(bool result)
	{
		Debug.Log("GPGUI: Got Login Response: " + result);
		if (result)
		{
			PreferenceManager.HasLogIn = true;
			Social.LoadAchievements(OnLoadAC);

			SigIn_Btn.SetActive(false);
		}
	}

	public void OnLoadAC(IAchievement[] achievements)
	{

		Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
	}

	/// <summary>
	/// Waits a random 5 to 10 seconds, then fires an idle trigger. A roll above 70 on 0 to 100
	/// picks GroundIdle1, roughly 30 percent of the time; otherwise GroundIdle2.
	/// </summary>
	IEnumerator idle()
	{

		while (true)
		{
			yield return new WaitForSeconds(Random.Range(5f, 10f));
			if (Random.Range(0f, 100f) > 70f)
				anim.SetTrigger("GroundIdle1");
			else
				anim.SetTrigger("GroundIdle2");
		}
	}

	void OnMoreGamePressed()
	{
	}

	/// <summary>
	/// Dispatches on currentView. The whole body is inside a try block, so an exception here, such
	/// as a NullReferenceException when FindObjectOfType finds nothing, is only logged.
	/// </summary>
	public void OnPlayButtonPressed()
	{
		try
		{
			HideTapdaqMainMenuAd();

			ItemSelected();
			if (currentView == View.START)
			{
				Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Play", "MainMenu");

				// A player who has done neither tutorial is sent straight to the tutorial mission
				// Level0 through the loading scene.
				if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial() && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
				{
					Constants.EventTutorialString += ":TapPlay";
					Constants.LogGAEvent(Constants.EventTutorialString);
					//auto switch to the tutorial mission play
					Constants.LevelType = Sniper3DLevelWindow.LevelType.Level.ToString();
					SwitchScreenScript.Target = "Level0";
					//setting the level data at LMC before actually selecting level
					LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(Constants.CURRENT_EPISODE, 0);
					FindObjectOfType<Sniper3DLevelManager>().LevelSelected(0);
					Application.LoadLevel("LoadingScene");
				}

				Constants.LevelSwitchFromMenu = true;
				currentView = View.LEVELSMAIN;
				Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":MissionScreen", ":Play");

				Sniper3DLevelManager levelManager = FindObjectOfType<Sniper3DLevelManager>();
				levelManager.AvoidLockedLevelShow();
				levelManager.ScrollToCurrent();
				disableFire();
				MainMenuBottomBar.MoveToPostion(1, false);
				BackButton.MoveToPostion(0, false, 1);
				LevelsMain.MoveToPostion(0, false, 0.5f, enableMenuModel);

				var levelWindowManager = FindObjectOfType<LevelWindowManager>();
				if (levelWindowManager != null)
				{
					//Completed Mission Scene
					{
						if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
						{
							levelWindowManager.OnGoToCraft_Missions();
						}
						else
						{
							levelWindowManager.OnGoToUSM_Missions();
						}
					}
				}
			}
			else if (currentView == View.LEVELSSERIAL)
			{
				SwapOutBtn.GetComponent<ScaleAnimation>().enabled = false;
				SniperAlertText.MoveToPostion(1, false);

				// The view is switched to START2, the loadout screen, before the kill-point check.
				// A player without kill points skips the loadout and stays on the serial screen,
				// whose Start begins the selected mission.
				currentView = View.START2;
				//critical check

				if (Constants.CachedServerData_GangBO.killPoints < 1)
				{
					currentView = View.LEVELSSERIAL;
				}
				else
				{
					Main2.MoveToPostion(0, false, 0.25f, () =>
					{
						enableFire();
					});
					GunsModel.MoveToPostion(0, false, 0.5f);
					CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
					// Hides the serial panel of the selected episode as the loadout comes in.
					LevelsSerial[SelectedEpisode].MoveToPostion(1, false);
				}
			}
			else if (currentView == View.LEVELSMAIN)
			{
				if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial())
				{
					FindObjectOfType<Sniper3DMenuTutorialManager>().DisableAll();
					Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapStart");
				}

				if (loadingEnergy)
				{
					return;
				}

				if (GA_HasStarted == false)
					Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Start", ":Play");
				else return;

				// The tutorial completion is recorded before the energy check, so it counts even
				// when the player then lands on the energy overlay.
				if (Constants.isComingFromTutorial)
				{
					Constants.isComingFromTutorial = false;
					PreferenceManager.setGameTutorialShown();
					PlayServicesManager.UnlockAchievement(TutorialCompleteAchievementId);
				}

				if (EnergyManager.HasEnoughEnergyToPlay())
				{
					Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":LoadingStart", ":Play");
					Debug.Log("Current Gun" + PreferenceManager.getSelectedGun());

					GA_HasStarted = true;
					// The mission window lists episode 1, whatever serial screen was opened before.
					Constants.CURRENT_EPISODE = 1;
					LoadGameAfterAllChecks();
				}
				else
				{
					OnEnergyPressed();
				}
			}
			else if (currentView == View.LEVELSTRAINING)
			{
				if (Constants.GotoGunshop)
				{
					FindObjectOfType<NewStoreScript>().ToGunShop();
					Constants.GotoGunshop = false;
					return;
				}

				if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial())
				{
					FindObjectOfType<Sniper3DMenuTutorialManager>().DisableAll();
					Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapStart");
				}

				if (loadingEnergy)
				{
					return;
				}

				if (GA_HasStarted == false)
					Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Start", ":Play");
				else return;

				if (Constants.isComingFromTutorial)
				{
					Constants.isComingFromTutorial = false;
					PreferenceManager.setGameTutorialShown();
					PlayServicesManager.UnlockAchievement(TutorialCompleteAchievementId);
				}

				if (EnergyManager.HasEnoughEnergyToPlay())
				{
					Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":LoadingStart", ":Play");
					Debug.Log("Current Gun" + PreferenceManager.getSelectedGun());

					GA_HasStarted = true;
					LoadGameAfterAllChecks();
				}
				else
				{
					OnEnergyPressed();
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log(e.ToString());
		}
	}

	/// <summary>
	/// Runs as the LevelsMain tween callback. The Unity null check skips everything when LevelsMain
	/// has no LevelWindowManager.
	/// </summary>
	void enableMenuModel()
	{
		var levelWindow = LevelsMain.GetComponent<LevelWindowManager>();
		if (levelWindow)
		{
			levelWindow.menuScreenModel.SetActive(true);
			levelWindow.MissionsButtons.MoveToPostion(0, false, 0.2f);
			levelWindow.AnimatePanelsOnScreenView();
			// The endless-mode tutorial is enforced once the unlocked sniper level reaches the
			// UnlockEndlessAt threshold.
			if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel >= SingeltonBase<LevelInfoManager>.Instance.UnlockEndlessAt)
			{
				//This will be always be called once as we use Switch Scene script only and the tutorial will stay disabled after first Triggering.
				FindObjectOfType<MissionsScreenTutorialManager>().EnforceEndlessTutorial();
			}
		}
	}

	/// <summary>
	/// Sends the current energy and health with Constants.Selected_Level to the server. Success
	/// starts the load, NotEnoughEnergy opens the energy overlay, and any other code shows the
	/// error screen, whose retry calls this method again.
	/// </summary>
	void LoadGameAfterAllChecks()
	{
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":CallSent", ":Play");

		ServerCallHandler.SyncMissionStart(this, EnergyManager.EnergyValue, HealthManager.HealthValue,
			3f, 1, Constants.Selected_Level,
			(code, msg) =>
			{
				switch (code)
				{
					case ServerConstants.ResponceStatusCodes.Success:
						{
							AllChecksSuccessfullLoadGameplay();
							Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":CallReceiveSuccess", ":Play");
							Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":LoadingEnd", ":Play");
						}
						break;

				case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
						{
							OnEnergyPressed();
						}
						break;

					default:
						{
							errorScreen.ShowErrorScreen(msg, () =>
							{
								LoadGameAfterAllChecks();
							});
							Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":CallReceiveFail", ":Play");
						}
						break;
			}
			// Cleared after every response code so Play works again. After success, loadingEnergy
			// blocks Play instead.
			GA_HasStarted = false;
			HideConnectingScreen();

		});
	}

	/// <summary>
	/// Plays the sound, spends energy and animates the bar, then waits 3 seconds before loading so
	/// the animation can be seen. loadingEnergy ends true, which blocks Play until the scene
	/// changes.
	/// </summary>
	void AllChecksSuccessfullLoadGameplay()
	{
		//loading the game
		Methods.playSound(energyConsumedSound);
		EnergyManager.UseEnergy();
		loadingEnergy = false;
		ReduceEnergyWithAnim();
		Invoke("loadGameplayScene", 3.0f);
		loadingEnergy = true;
	}

	/// <summary>
	/// The bar width tweens to the current energy over 0.5 s while its height squashes to 0.5 and
	/// back in two 0.25 s steps. The bar's first child must carry an Animation component.
	/// </summary>
	void ReduceEnergyWithAnim()
	{
		LeanTween.scaleX(EnergyBar.gameObject, EnergyManager.EnergyPercentage, 0.5f);
		LeanTween.scaleY(EnergyBar.gameObject, 0.5f, 0.25f).setOnComplete(() =>
		{
			LeanTween.scaleY(EnergyBar.gameObject, 1, 0.25f);
		});

		EnergyBar.transform.GetChild(0).GetComponent<Animation>().Play();
	}

	/// <summary>
	/// Shrinks the bar for the last whole energy unit: energy 3 scales energyBars[2]. EnergyValue
	/// must be at least 1 and no more than the array length.
	/// </summary>
	void MakeEnergyBarDisappear()
	{
		iTween.ScaleTo(energyBars[(int)EnergyManager.EnergyValue - 1], new Vector3(0, 0, 1), 1f);
	}

	/// <summary>
	/// Builds the scene target from the level type. Mission level 3 gives "Level2", boss 2 gives
	/// "Boss2" with no offset, and DLC level 2 gives prefab "level1_craft" with target "DLC_Level".
	/// Any other type leaves SwitchScreenScript.Target as it was.
	/// </summary>
	void loadGameplayScene()
	{
		LevelsType = Constants.LevelType;
		Constants.Selected_Level = SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel;

		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
		{
			SwitchScreenScript.Target = "Level" + (SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel - 1);
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
		{
			SwitchScreenScript.Target = "Boss" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel;
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
		{
			SwitchScreenScript.Target = "Endless";
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
		{
			// For DLC levels the DLC index replaces the sniper level set above.
			Constants.Selected_Level = SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel;
			Constants.DLC_target_prefab = "level" + (SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel - 1) + "_craft";
			SwitchScreenScript.Target = "DLC_Level";
		}

		Constants.Bullet_Fired = 0;

		Application.LoadLevel("LoadingScene");
	}

	/// <summary>
	/// Opens OPTIONS over the BG cover; the environment camera goes off once the BG tween ends.
	/// </summary>
	void OnOptionsPressed()
	{
		ItemSelected();
		currentView = View.OPTIONS;
		disableFire();
		MainMenuBottomBar.MoveToPostion(1, false);
		BackButton.MoveToPostion(0, false, 1);
		OptionsMenu.MoveToPostion(0, false, 0.5f);
		BG.MoveToPostion(0, false, 0.25f, () =>
		{
			environmentCamera.gameObject.SetActive(false);
		});
	}

	void OnOffersPressed()
	{
		ItemSelected();
		OnAdCoinsPressed();

		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Offers", ":Play");
	}

	/// <summary>
	/// isIAPView makes Update send the back key to IAPScreenManager.onBACK instead of normal back
	/// navigation.
	/// </summary>
	void OnAdCoinsPressed()
	{
		HideTapdaqMainMenuAd();
		isIAPView = true;
		IAPScreen.MoveToPostion(0, false);
		Constants.EventFlowString = string.Empty;
	}

	void OnCash()
	{
		FindObjectOfType<IAPScreenManager>().onDirectCash();
	}
	void OnCoins()
	{
		FindObjectOfType<IAPScreenManager>().onDirectCoins();
	}

	void OnStarterPressed()
	{
	}

	/// <summary>
	/// Does nothing while input is blocked or before the menu tutorial is done, so the tutorial
	/// cannot be left by going back.
	/// </summary>
	public void OnBackButtonPressed()
	{
		if (ignoreInput)
		{
			return;
		}
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial())
		{
			return;
		}

		// START is the root view, so back quits the application.
		if (currentView == View.START)
		{
			Application.Quit();
		}
		else if (currentView == View.OPTIONS)
		{
			ItemSelected();
			currentView = View.START;
			MainMenuBottomBar.MoveToPostion(0, false, 0.5f, () =>
			{
				enableFire();
			});
			BackButton.MoveToPostion(1, false);
			OptionsMenu.MoveToPostion(1, false);
			BG.MoveToPostion(1, false, 0.125f);

			environmentCamera.gameObject.SetActive(true);
		}
		else if (currentView == View.START2)
		{
			ItemSelected();
			if (selectedLevelType == LevelType.SERIAL)
			{
				currentView = View.LEVELSSERIAL;

				LevelMainOut();
				LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.5f);
				disableFire();

				Main2.MoveToPostion(1, false);
				GunsModel.MoveToPostion(1, false);
				CategoryUpgradeSection.MoveToPostion(1, false);
			}
			else if (selectedLevelType == LevelType.RANDOM)
			{
				currentView = View.LEVELSMAIN;
				LevelMainin();
				disableFire();

				Main2.MoveToPostion(1, false);
				GunsModel.MoveToPostion(1, false);
				CategoryUpgradeSection.MoveToPostion(1, false);
			}
		}
		else if (currentView == View.LEVELSMAIN)
		{
			currentView = View.START;
			MainMenuBottomBar.MoveToPostion(0, false, 0.5f, () =>
			{
				enableFire();
			});
			BackButton.MoveToPostion(1, false);
			BG.MoveToPostion(1, false, 0.125f);

			environmentCamera.gameObject.SetActive(true);

			var levelWindow = LevelsMain.GetComponent<LevelWindowManager>();
			levelWindow.menuScreenModel.SetActive(false);
			levelWindow.MissionsButtons.MoveToPostion(1, false);
			levelWindow.SpecialOfferPanel.MoveToPostion(1, false);
			LevelMainOut();
		}
		else if (currentView == View.LEVELSSERIAL)
		{
			currentView = View.LEVELSMAIN;
			LevelMainin();
			LevelsSerial[SelectedEpisode].MoveToPostion(1, false, 0.25f);
		}
		else if (currentView == View.UPGRADE)
		{
			currentView = View.START2;

			UpgradeSectionBottomBar.MoveToPostion(1, false);
			UpgradeSectionUpgradePanel.MoveToPostion(1, false, 0.5f);
			UpgradeSectionTimer.MoveToPostion(1, false, 0.5f);
			UpgradeSectionButtons.MoveToPostion(1, false, 0.5f);
			CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);

			Main2.MoveToPostion(0, false, 0.7f, () =>
			{
				enableFire();
			});
		}
		else if (currentView == View.STOREMAIN)
		{
			currentView = View.START2;
			StoreCategoryBottom.MoveToPostion(1, false);
			StoreTitle.MoveToPostion(1, false);
			OffersButtons.MoveToPostion(1, false);

			Main2.MoveToPostion(0, false, 0.5f, () =>
			{
				enableFire();
			});
			var store = StorePrefab.GetComponent<NewStoreScript>();

			store.ChangeGun(PreferenceManager.getSelectedGun());
			CategoryUpgradeSection.MoveToPostion(0, false, 0.6f);

			// During the tutorial, leaving the store moves the tutorial from step 4 to step 5.
			if (Constants.isComingFromTutorial)
			{
				tutorialFlow4.MoveToPostion(1, true, 0.5f);

				tutorialFlow5.gameObject.SetActive(true);
				tutorialFlow5.MoveToPostion(0, false, 0.9f);
			}
		}
		else if (currentView == View.StoreCategory)
		{
			ServerPreference.GetXP();

			ButtonsCategorySection.MoveToPostion(1, false, 0.5f);
			MachineBottomBar.MoveToPostion(1, false);
			RifleBottomBar.MoveToPostion(1, false);
			SpecialBottomBar.MoveToPostion(1, false);

			CategoryUpgradeSection.MoveToPostion(1, false);
			GunsModel.MoveToPostion(1, false);

			currentView = View.LEVELSMAIN;

			FindObjectOfType<Sniper3DLevelManager>().AvoidLockedLevelShow();
			LevelsMain.MoveToPostion(0, false, 0.5f, () =>
			{
				if (FindObjectOfType<LevelWindowManager>())
				{
					FindObjectOfType<LevelWindowManager>().menuScreenModel.SetActive(true);
				}
			});

			var levelWindowManager = FindObjectOfType<LevelWindowManager>();
			if (levelWindowManager != null)
			{
				//Completed Mission Scene
				{
					if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
					{
						levelWindowManager.OnGoToCraft_Missions();
					}
					else
					{
						levelWindowManager.OnGoToUSM_Missions();
					}
				}
			}

			ItemSelected();
		}
		else if (currentView == View.LEVELMODES)
		{
			currentView = View.START;

			MainMenuBottomBar.MoveToPostion(0, false, 0.5f, () =>
			{
				enableFire();
			});
			BackButton.MoveToPostion(1, false);
			BG.MoveToPostion(1, false, 0.125f);

			environmentCamera.gameObject.SetActive(true);
			LevelModes.MoveToPostion(1, false);
			LevelModes.gameObject.GetComponent<GameModes>().PlayerModelCamera.SetActive(false);
		}
		else if (currentView == View.LEVELSTRAINING)
		{
			currentView = View.LEVELMODES;

			BG.MoveToPostion(1, false, 0.125f);
			LevelsTraining.MoveToPostion(1, false);
			LevelModes.MoveToPostion(0, false, 0, () =>
			{
				LevelModes.gameObject.GetComponent<GameModes>().PlayerModelCamera.SetActive(true);
			});
		}
	}

	/// <summary>
	/// Runs the same checks and calls as the LEVELSTRAINING branch of OnPlayButtonPressed, without
	/// the gun-shop redirect or the exception handler.
	/// </summary>
	void OnPlayButtonPressedNew()
	{
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial())
		{
			FindObjectOfType<Sniper3DMenuTutorialManager>().DisableAll();
			Constants.AppendAndLog(ref Constants.EventTutorialString, ":TapStart");
		}

		if (loadingEnergy)
		{
			return;
		}

		if (GA_HasStarted == false)
			Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Start", ":Play");
		else return;

		if (Constants.isComingFromTutorial)
		{
			Constants.isComingFromTutorial = false;
			PreferenceManager.setGameTutorialShown();
			PlayServicesManager.UnlockAchievement(TutorialCompleteAchievementId);
		}

		if (EnergyManager.HasEnoughEnergyToPlay())
		{
			Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":LoadingStart", ":Play");
			Debug.Log("Current Gun" + PreferenceManager.getSelectedGun());

			GA_HasStarted = true;
			LoadGameAfterAllChecks();
		}
		else
		{
			OnEnergyPressed();
		}
	}

	/// <summary>
	/// Flips the saved sound setting and keeps Methods.isSoundEnabled and the label in step with
	/// it.
	/// </summary>
	void OnSoundsPressed()
	{
		if (PreferenceManager.getSoundStatus())
		{
			PreferenceManager.setSoundStatus(false);
			Methods.isSoundEnabled = false;
			soundLabel.text = "Sounds / Off";
		}
		else
		{
			PreferenceManager.setSoundStatus(true);
			Methods.isSoundEnabled = true;
			soundLabel.text = "Sounds / On";
		}
	}

	/// <summary>
	/// Like OnSoundsPressed, and also starts or stops the BG audio source right away.
	/// </summary>
	void OnMusicPressed()
	{
		if (PreferenceManager.getMusicStatus())
		{
			PreferenceManager.setMusicStatus(false);
			Methods.isMusicEnabled = false;
			musicLabel.text = "Music / Off";
			Methods.stopMusic(BG.GetComponent<AudioSource>());
		}
		else
		{
			PreferenceManager.setMusicStatus(true);
			Methods.isMusicEnabled = true;
			musicLabel.text = "Music / On";
			Methods.playMusic(BG.GetComponent<AudioSource>());
		}
	}

	void OnNotificationPressed()
	{
		if (PreferenceManager.getNotificationStatus())
		{
			PreferenceManager.setNotificationStatus(false);
			notificationLabel.text = "Notification / Off";
		}
		else
		{
			PreferenceManager.setNotificationStatus(true);
			notificationLabel.text = "Notification / On";
		}
	}

	void OnRemoveAdsPressed()
	{
		InAppHandler.Purchase_AdRemoval();
	}

	void OnFBLikePressed()
	{
		Application.OpenURL("https://www.facebook.com/ExampleGameStudioPage");
	}

	void OnRestorePressed()
	{
		InAppHandler.RestorePurchases();
	}

	/// <summary>
	/// Opens the energy overlay and blocks input until OnEnergyRefillCanceled clears it; the back
	/// key still reaches it through isEnergyView.
	/// </summary>
	void OnEnergyPressed()
	{
		HideTapdaqMainMenuAd();
		ItemSelected();
		isEnergyView = true;
		Energy.MoveToPostion(0, false);
		ignoreInput = true;
	}

	void OnHealthPressed()
	{
		ItemSelected();
		isHealthView = true;
		Health.MoveToPostion(0, false);
	}

	/// <summary>
	/// Needs at least 10 coins and energy below full. The coins come off locally only after the
	/// server reports success. Under 10 coins opens the in-app panel. With enough coins and full
	/// energy nothing happens. The error retry reruns the whole method, checks included.
	/// </summary>
	void OnEnergyRefillPressed()
	{
		if (Constants.getPlayerCoins() >= 10 && EnergyManager.EnergyPercentage < 1)
		{
			ServerCallHandler.BuyRefill(this, 2,
				(code, msg, itemID) =>
				{
					switch (code)
					{
						case ServerConstants.ResponceStatusCodes.Success:
							EnergyManager.FillEnergy();
							Constants.decrementPlayerCoins(10);
							reloadCash();
							OnEnergyRefillCanceled();
							Methods.playSound(energyRefillSound);
							break;

						default:
							errorScreen.ShowErrorScreen(msg, () =>
							{
								OnEnergyRefillPressed();
							});
							break;
					}

					HideConnectingScreen();
				});
		}
		else if (Constants.getPlayerCoins() < 10)
		{
			StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
			OnEnergyRefillCanceled();
			Constants.EventFlowString = string.Empty;
		}
	}

	/// <summary>
	/// Same rules as the energy refill, but for health. It also shows a "Refilling" connecting
	/// screen, which the callback hides for every response code.
	/// </summary>
	void OnHealthRefillPressed()
	{
		if (Constants.getPlayerCoins() >= 10 && HealthManager.HealthPercentage < 1)
		{
			ServerCallHandler.BuyRefill(this, 1,
				(code, msg, itemID) =>
				{
					switch (code)
					{
						case ServerConstants.ResponceStatusCodes.Success:
							HealthManager.FillHealth();
							Constants.decrementPlayerCoins(10);
							reloadCash();
							OnHealthRefillCanceled();
							break;

						default:
							errorScreen.ShowErrorScreen(msg, () =>
							{
								OnHealthRefillPressed();
							});
							break;
					}

					HideConnectingScreen();
				});

			ShowConnectingScreen("Refilling");
		}
		else if (Constants.getPlayerCoins() < 10)
		{
			StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
			OnHealthRefillCanceled();
			Constants.EventFlowString = string.Empty;
		}
	}

	/// <summary>
	/// Clears the input block set by OnEnergyPressed; the health overlay sets none, so its cancel
	/// only hides the panel.
	/// </summary>
	void OnEnergyRefillCanceled()
	{
		ignoreInput = false;
		Energy.MoveToPostion(1, false);
	}

	void OnHealthRefillCanceled()
	{
		Health.MoveToPostion(1, false);
	}

	/// <summary>
	/// Shows the mission list and picks the craft or standard list by the selected level type, as
	/// Start does.
	/// </summary>
	void LevelMainin()
	{
		LevelsMain.MoveToPostion(0, false, 0.5f);

		var levelWindowManager = FindObjectOfType<LevelWindowManager>();
		if (levelWindowManager != null)
		{
			//Completed Mission Scene
			{
				if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
				{
					levelWindowManager.OnGoToCraft_Missions();
				}
				else
				{
					levelWindowManager.OnGoToUSM_Missions();
				}
			}
		}
	}

	/// <summary>
	/// Hides the mission list at once (zero timing) and closes every LevelWindowManager panel
	/// through OutAll.
	/// </summary>
	void LevelMainOut()
	{
		LevelsMain.MoveToPostion(1, false, 0.0f);
		var levelWindowManager = FindObjectOfType<LevelWindowManager>();
		if (levelWindowManager != null)
		{
			levelWindowManager.OutAll();
		}
	}

	/// <summary>
	/// Marks the hunt as RANDOM, so back from the loadout returns to the mission list, then opens
	/// the loadout.
	/// </summary>
	void OnRandomHuntPressed()
	{
		selectedLevelType = LevelType.RANDOM;
		LevelMainOut();
		Constants.Selected_Level = -1;
		currentView = View.START2;

		Main2.MoveToPostion(0, false, 0.25f, () =>
			{
				enableFire();
			});
		GunsModel.MoveToPostion(0, false, 0.5f);
		CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
	}

	/// <summary>
	/// Episode N sets CURRENT_EPISODE to N and SelectedEpisode to N−1. This first episode also
	/// appends an analytics step; episodes 2 to 4 do not.
	/// </summary>
	void OnSerialHuntPressed1()
	{
		ItemSelected();
		Constants.CURRENT_EPISODE = 1;
		SelectedEpisode = 0;
		currentView = View.LEVELSSERIAL;
		selectedLevelType = LevelType.SERIAL;

		LevelMainOut();
		LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.25f);
		Constants.EventFlowString2 += ":MissionAreaStart1";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventFlowString2);
	}

	void OnSerialHuntPressed2()
	{
		ItemSelected();
		Constants.CURRENT_EPISODE = 2;
		SelectedEpisode = 1;
		currentView = View.LEVELSSERIAL;
		selectedLevelType = LevelType.SERIAL;
		LevelMainOut();
		LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.25f);
	}
	void OnSerialHuntPressed3()
	{
		ItemSelected();
		Constants.CURRENT_EPISODE = 3;
		SelectedEpisode = 2;
		currentView = View.LEVELSSERIAL;
		selectedLevelType = LevelType.SERIAL;
		LevelMainOut();
		LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.25f);
	}
	void OnSerialHuntPressed4()
	{
		ItemSelected();
		Constants.CURRENT_EPISODE = 4;
		SelectedEpisode = 3;
		currentView = View.LEVELSSERIAL;
		selectedLevelType = LevelType.SERIAL;
		LevelMainOut();
		LevelsSerial[SelectedEpisode].MoveToPostion(0, false, 0.25f);
	}

	void OnSpecialHuntPressed()
	{
	}

	/// <summary>
	/// Pays the single gold shown as the reward by ShowLevelUpScreen, refills energy and lifts the
	/// input block.
	/// </summary>
	void OnLevelUpContinuePressed()
	{
		ignoreInput = false;
		ServerPreference.AddGold(1);
		reloadCash();
		EnergyManager.FillEnergy();
		LevelUp.MoveToPostion(1, false);
	}

	/// <summary>
	/// Blocks input until OnLevelUpContinuePressed; the coin label is refreshed here so the balance
	/// shows before the reward is added.
	/// </summary>
	void ShowLevelUpScreen(int level)
	{
		ignoreInput = true;
		levelUpScreenVal.text = level.ToString();
		levelUpScreenReward.text = "1";
		coinCurrency.text = "" + Constants.getPlayerCoins();
		LevelUp.MoveToPostion(0, false);
		Methods.playSound(levelUpSound);
	}

	/// <summary>
	/// Training, campaign and survival all leave the game-modes panel and hide its player-model
	/// camera; survival hands the level opening to Sniper3DLevelManager and moves no panels here.
	/// </summary>
	void OnTrainingMode()
	{
		currentView = View.LEVELSTRAINING;

		LevelModes.gameObject.GetComponent<GameModes>().PlayerModelCamera.SetActive(false);
		LevelModes.MoveToPostion(1, false, 0.5f);
		LevelsTraining.MoveToPostion(0, false, 0.5f);

		BG.MoveToPostion(0, false, 0.25f, () =>
		{
			environmentCamera.gameObject.SetActive(false);
		});
	}

	void OnCampaignMode()
	{
		currentView = View.LEVELSMAIN;

		LevelModes.gameObject.GetComponent<GameModes>().PlayerModelCamera.SetActive(false);
		LevelModes.MoveToPostion(1, false, 0.5f);
		LevelMainin();
		BG.MoveToPostion(0, false, 0.25f, () =>
		{
			environmentCamera.gameObject.SetActive(false);
		});
	}

	void OnSurvivalMode()
	{
		currentView = View.LEVELSMAIN;

		LevelModes.gameObject.GetComponent<GameModes>().PlayerModelCamera.SetActive(false);
		Constants.LevelType = Sniper3DLevelWindow.LevelType.Survival.ToString();
		FindObjectOfType<Sniper3DLevelManager>().OpenSurvivalLevel();
	}
}
