/*
 * Runs the mission-selection screen. It switches between normal, boss, endless, special-offer and
 * downloadable-content (DLC) tabs, keeps tab buttons, arrow buttons and level text in step with
 * the LevelInfoManager singleton, and slides tweened panels in and out. An unbought DLC season can
 * be unlocked by an in-app purchase, whose success and failure events are subscribed for one
 * attempt only, or by watching rewarded videos. The watched count is kept in PreferenceManager,
 * and a coroutine polls whether a video is available. Once the season is unlocked, OnDownloadDlc
 * starts DLC_Status_Loader and a progress coroutine that loops until the loader's AssetDownloaded
 * event clears Progressflag, then loads the craft environment and calls DownloadComplete. Start
 * picks the opening tab and advances boss unlocks, and Update keeps the special-offer countdown
 * running and restarts the offer when it expires.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelWindowManager : MonoBehaviour
{
	/// <summary>
	/// One controller per rewarded-video slot, indexed by the number of videos already watched.
	/// ShowRewardedVideoButton_fn and IncRewardedVideoCount both index it with currentVideoCount,
	/// and the polling loop stops at its length.
	/// </summary>
	public RewardedVideoStateController[] States;

	public UnlockEpisodeButtonController ShowRewardedVideoButton;

	public GameObject purchaseInfo;

	/// <summary>
	/// Bounces the download/price button. It is enabled only while the season is unbought and no
	/// rewarded-video button is shown, and every unlock or download path turns it off.
	/// </summary>
	public ScaleAnimation_new2 snimationUpDown;

	public GameObject ComingSoonRegion;

	public GameObject RewardedButton;

	/// <summary>
	/// Throughout this class, MoveToPostion index 0 is paired with showing a panel and index 1 with
	/// hiding it. For example, index 0 here goes with Constants.isComingSoon = true, and index 1 in
	/// AnimatePanelsOnScreenView goes with false.
	/// </summary>
	public AnimateTweenUsingPositionArray comingSoonPanal;

	public AnimateTweenUsingPositionArray RewardedVideoDialog;

	public TextMesh DownloadingText;

	public TextMesh VideosWatched;

	public GameObject DownloadOnDemand;

	public GameObject onDemandDownloading;

	/// <summary>
	/// Scaled on x by the download fraction in progressBarCo. Its name differs only by case from
	/// the progressBar text field that shows the same value as a percentage.
	/// </summary>
	public Transform ProgressBar;

	public GameObject DownloadingBar;

	public GameObject DLC_DownloadMission;

	public GameObject DLC_DownloadMission_inactive;

	public GameObject RightArrowEpisode;

	public GameObject LeftArrowEpisode;

	public AnimateTweenUsingPositionArray DLC_craft_MissionsScreen;

	public AnimateTweenUsingPositionArray USM_MissionsScreen;

	public DLC_Status_Loader StatusLoader;

	public TextMesh progressBar;

	public Sniper3DLevelInfo NormalLevelsInfo;

	public Sniper3DLevelInfo BossLevelInfo;

	public Sniper3DLevelInfo DLC_LevelInfo;

	public GameObject LevelsPanel;

	public GameObject EndlessPanel;

	public AnimateTweenUsingPositionArray SpecialOfferPanel;

	public AnimateTweenUsingPositionArray MissionsPanel;

	public AnimateTweenUsingPositionArray EndlessPanelTween;

	public AnimateTweenUsingPositionArray MissionsButtons;

	public AnimateTweenUsingPositionArray DLCMissionsButton;

	private SmartDiscountManager discountManager;

	private int LatestNormalLevel;

	public TextMesh MissionTitle;

	public TextMesh MissionTarget;

	public TextMesh MissionDescription;

	public TextMesh DLCTitle;

	public TextMesh DLCTarget;

	public TextMesh DLCDescription;

	public BoxCollider PrevButton;

	public BoxCollider NextButton;

	public BoxCollider DLCPrevButton;

	public BoxCollider DLCNextButton;

	public GameObject BossLockedButton;

	public GameObject EndlessLockedButton;

	public GameObject MissionsFillBar;

	public GameObject BossFillBar;

	public TextMesh EnergyValue;

	public TextMesh GoldValue;

	public TextMesh XPValue;

	public TextMesh DLC_EnergyValue;

	public TextMesh DLC_GoldValue;

	public TextMesh DLC_XPValue;

	/// <summary>
	/// Indexed by tab: 0 for missions (also used by DLC), 1 for boss, 2 for endless and 3 for
	/// special offer. setDisabledButtons hides the selected tab's entry and shows the rest.
	/// </summary>
	public GameObject[] DisabledButtons;

	public GameObject[] SelectedButtons;

	public GameObject menuScreenModel;

	/// <summary>
	/// One camera per boss level, indexed by SelectedBossLevel - 1 in Update3DModelCamera.
	/// </summary>
	public GameObject[] _3DModelsCameras;

	public GameObject RenderPlane;

	public GameObject bossOverlay;

	public GameObject EndlessOverlay;

	public GameObject StartButton;

	public GameObject DownloadDlcButton;

	public GameObject DLCDownloadPanal;

	public GameObject DLCDownloadedPanal;

	public GameObject BuyButton;

	public TextMesh bossOverlayText;

	public TextMesh EndlessOverlayText;

	public TextMesh OriginalPriceText;

	public TextMesh DiscountedPriceText;

	public TextMesh DiscountText;

	public TextMesh DiscountText1;

	public TextMesh SpecialOfferTimer;

	public TextMesh SniperName;

	public GameObject[] GunsModels;

	public AnimateTweenUsingPositionArray CongratsPanel;

	public GameObject[] RewardGuns;

	public TextMesh RewardAmount;

	public TextMesh RewardType;

	public TextMesh GunBuyRewradDescription;

	public GameObject rewardIcon;

	private NewStoreScript storeScript;

	/// <summary>
	/// Makes the old-player migration in SetLatestLevel run at most once per instance of this
	/// component.
	/// </summary>
	private bool isFirstTime = true;

	public MissionsScreenTutorialManager missionTutorialManager;

	/// <summary>
	/// Found with FindObjectOfType, either lazily in CallRewardedVideo and
	/// ShowRewardedVideoButton_fn or at the end of Start, because either may run first.
	/// </summary>
	private RewardedVideoController TapdaqRewardedVideoController;

	/// <summary>
	/// Index into States of the slot for the next video. It is reloaded from PreferenceManager's
	/// persisted count whenever that count may have changed.
	/// </summary>
	private int currentVideoCount;

	/// <summary>
	/// Prevents a second polling coroutine from starting. It becomes true only after the
	/// coroutine's first one-second wait and false when the coroutine's loop ends.
	/// </summary>
	private bool RVCoroutineWorking;

	/// <summary>
	/// Set when Start opens the boss tab for a first boss unlock, so that Start's default tab
	/// choice does not replace it.
	/// </summary>
	private bool MissionTypeClicked;

	private TimeSpan ts;

	/// <summary>
	/// True while progressBarCo is looping. OnDownloadDlc checks it to avoid a second subscription
	/// and a second progress loop.
	/// </summary>
	private bool Progressflag;

	private bool checkStatus;

	/// <summary>
	/// Snapshot of the running offer, refreshed in Start and onSpecialOffersClicked. The buy
	/// handler reads the price, gun id, model index and in-app string from it.
	/// </summary>
	private SmartDiscountManager.DiscountedGunData discountedGunData;

	/// <summary>
	/// Brings in the coming-soon panel and removes the DLC missions button if it is showing.
	/// Constants.isComingSoon records the state, and AnimatePanelsOnScreenView clears it for the
	/// DLC tab.
	/// </summary>
	public void comingSoonPanalDlc()
	{
		comingSoonPanal.MoveToPostion(0, false, 0.1f);
		if (DLCMissionsButton.gameObject.activeSelf)
		{
			DLCMissionsButton.MoveToPostion(1, false, 0.1f);
		}
		Constants.isComingSoon = true;
	}

	/// <summary>
	/// Runs from showEnv once the progress loop ends. When the DLC tab is the selected type, it
	/// re-enters the craft screen so ArrowInit sees the finished download. It then swaps the
	/// download widgets for the start and DLC missions buttons.
	/// </summary>
	public void DownloadComplete()
	{
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
		{
			OnGoToCraft_Missions();
		}
		DownloadingBar.SetActive(false);
		DLC_DownloadMission.SetActive(false);
		DLC_DownloadMission_inactive.SetActive(false);
		DLCMissionsButton.gameObject.SetActive(true);
		StartButton.SetActive(true);
	}

	/// <summary>
	/// Starts the DLC download, or rejoins one already running, because OnDownloadDlc returns early
	/// while Progressflag is set. It then shows the inactive download button and progress bar in
	/// place of the start button, and moves to the craft screen with only the left arrow.
	/// </summary>
	private void DownloadDataDlc()
	{
		OnDownloadDlc();
		StartButton.SetActive(false);
		DLC_DownloadMission.SetActive(false);
		DLC_DownloadMission_inactive.SetActive(true);
		DownloadingBar.SetActive(true);
		RightArrowEpisode.SetActive(false);
		LeftArrowEpisode.SetActive(true);
		USM_MissionsScreen.MoveToPostion(1, false, 0f);
		DLC_craft_MissionsScreen.MoveToPostion(0, false, 0f);
	}

	/// <summary>
	/// Removes both purchase subscriptions first, so a later attempt, which subscribes again, gets
	/// one call per event. It then starts the download and closes the purchase and rewarded-video
	/// UI.
	/// </summary>
	private void purChaseSeasonSuccess()
	{
		InAppHandler.SeasonInappStatusRecieved -= purChaseSeasonSuccess;
		InAppHandler.SeasonInappStatusFailed -= InAppFailed;
		DownloadDataDlc();
		ComingSoonRegion.SetActive(true);
		snimationUpDown.enabled = false;
		purchaseInfo.SetActive(false);
		ActiveRewardedVideoButton(false);
		RewardedVideoCancelDialog();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:EpisodeBuyPressed:InappSuccess");
	}

	/// <summary>
	/// With the season bought, the download starts directly. Otherwise a store purchase is started,
	/// and whichever handler answers removes both subscriptions.
	/// </summary>
	public void onDownloadMissionsClicked()
	{
		if (Constants.SeasonBought)
		{
			DownloadingText.text = "Download";
			snimationUpDown.enabled = false;
			DownloadDataDlc();
		}
		else
		{
			// The handlers are attached before Purchase_Season, so a status raised during that
			// call still reaches them.
			InAppHandler.SeasonInappStatusRecieved += purChaseSeasonSuccess;
			InAppHandler.SeasonInappStatusFailed += InAppFailed;
			InAppHandler.Purchase_Season();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:EpisodeBuyPressed:EpisodeBuyPressed");
		}
	}

	/// <summary>
	/// Removes both subscriptions, then offers rewarded videos instead. setFirstTimeSeen is the
	/// only place here that sets the preference read by getFirstTimeSeen in OnGoToCraft_Missions,
	/// which decides whether the rewarded-video button shows on later visits.
	/// </summary>
	public void InAppFailed()
	{
		InAppHandler.SeasonInappStatusRecieved -= purChaseSeasonSuccess;
		InAppHandler.SeasonInappStatusFailed -= InAppFailed;
		InAppFailedOfferRewardedVideo();
		PreferenceManager.setFirstTimeSeen();
	}

	/// <summary>
	/// Re-reads the watched count so the polling coroutine and IncRewardedVideoCount index the
	/// right slot. It then shows the rewarded button, which also shrinks the download button,
	/// slides the dialog in, and starts polling unless a poll is running.
	/// </summary>
	public void InAppFailedOfferRewardedVideo()
	{
		currentVideoCount = PreferenceManager.getRewardedVideoCount();
		ActiveRewardedVideoButton(true);
		purchaseInfo.SetActive(false);
		RewardedVideoDialog.MoveToPostion(0, false, 0.1f);
		if (!RVCoroutineWorking)
		{
			StartCoroutine(ShowRewardedVideoButton_fn());
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:RewardedVideoScreen:AutoShow");
	}

	/// <summary>
	/// Same as the automatic offer after a failed purchase, except that it does not reload
	/// currentVideoCount or show the rewarded button, and it logs a different event.
	/// </summary>
	public void OnRewardedVideoClicked()
	{
		purchaseInfo.SetActive(false);
		RewardedVideoDialog.MoveToPostion(0, false, 0.1f);
		if (!RVCoroutineWorking)
		{
			StartCoroutine(ShowRewardedVideoButton_fn());
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:RewardedVideoScreen:OnButtonShow");
	}

	/// <summary>
	/// Closing the dialog doubles as an unlock check. If the persisted count has reached
	/// TotalRewardedVideoCount, the season unlocks just as if the unlock button were pressed.
	/// </summary>
	public void RewardedVideoCancelDialog()
	{
		RewardedVideoDialog.MoveToPostion(1, false, 0.1f);
		if (PreferenceManager.getRewardedVideoCount() >= Constants.TotalRewardedVideoCount)
		{
			RewardedVideoSetCompleted();
		}
		else
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:RewardedVideoScreen:Cancel");
		}
	}

	/// <summary>
	/// Does nothing until enough videos are watched. For example, with a total of 3 and 2 watched,
	/// the press is ignored.
	/// </summary>
	public void RewardedVideoDownloadButton()
	{
		if (PreferenceManager.getRewardedVideoCount() >= Constants.TotalRewardedVideoCount)
		{
			RewardedVideoDialog.MoveToPostion(1, false, 0.1f);
			RewardedVideoSetCompleted();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:RewardedVideoScreen:OnUnlockPressed");
		}
	}

	/// <summary>
	/// Setting SeasonBought ends the polling loop at its next check, and later visits to the craft
	/// screen take the bought branch. The download starts at once.
	/// </summary>
	public void RewardedVideoSetCompleted()
	{
		ActiveRewardedVideoButton(false);
		DownloadDataDlc();
		ComingSoonRegion.SetActive(true);
		snimationUpDown.enabled = false;
		purchaseInfo.SetActive(false);
		Constants.SeasonBought = true;
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:RewardedVideoScreen:EpisodeUnlockedOnRV");
	}

	/// <summary>
	/// Handler for DLCRewardedVideoWatched, attached in CallRewardedVideo for each ad. For example,
	/// with a count of 1, num becomes 2 and States[1] is marked watched because currentVideoCount
	/// still holds the old index. currentVideoCount is then reloaded to 2 so polling moves to the
	/// next slot. The handler removes itself so one ad counts once.
	/// </summary>
	public void IncRewardedVideoCount()
	{
		int num = PreferenceManager.getRewardedVideoCount() + 1;
		PreferenceManager.setRewardedCount(num);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:RewardedVideoScreen:RewardedVideo" + num + ":Complete");
		VideosWatched.text = num.ToString();
		States[currentVideoCount].SetVideoState(RewardedVideoStateController.VideoState.Watched);
		currentVideoCount = PreferenceManager.getRewardedVideoCount();
		// From here the unlock button can be pressed, and RewardedVideoDownloadButton performs the
		// unlock.
		if (num >= Constants.TotalRewardedVideoCount)
		{
			ShowRewardedVideoButton.SetButtonUnlock();
		}
		RewardedVideoController.DLCRewardedVideoWatched -= IncRewardedVideoCount;
	}

	/// <summary>
	/// The handler is attached before ShowRVAd, so a completion raised during the call is counted.
	/// If ShowRVAd returns false, the handler is removed so the next ad does not count twice.
	/// IsDLRewardedVideo is set on every call, even when no video is loaded.
	/// </summary>
	public void CallRewardedVideo()
	{
		if (TapdaqRewardedVideoController == null)
		{
			TapdaqRewardedVideoController = FindObjectOfType<RewardedVideoController>();
		}
		RewardedVideoController.IsDLRewardedVideo = true;
		if (TapdaqRewardedVideoController.IsVideoLoaded)
		{
			RewardedVideoController.DLCRewardedVideoWatched += IncRewardedVideoCount;
			if (TapdaqRewardedVideoController.ShowRVAd())
			{
				// The event number is the video about to play: after two watched, this logs
				// RewardedVideo3:Start.
				SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:RewardedVideoScreen:RewardedVideo" + (PreferenceManager.getRewardedVideoCount() + 1) + ":Start");
			}
			else
			{
				RewardedVideoController.DLCRewardedVideoWatched -= IncRewardedVideoCount;
			}
		}
		else
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:RewardedVideoScreen:RewardedVideo" + (PreferenceManager.getRewardedVideoCount() + 1) + ":NotAvailable");
		}
	}

	/// <summary>
	/// After one second, it checks every two seconds whether an ad is loaded. If one is, the
	/// current slot is set to Ready; if not, it is set to Pending and its NoVideoAvailAble marker
	/// is shown. Each change is applied only when the state differs, so an unchanged slot is not
	/// reset on every tick. The States.Length bound keeps currentVideoCount in range.
	/// </summary>
	private IEnumerator ShowRewardedVideoButton_fn()
	{
		yield return new WaitForSeconds(1f);
		if (TapdaqRewardedVideoController == null)
		{
			TapdaqRewardedVideoController = FindObjectOfType<RewardedVideoController>();
		}
		RVCoroutineWorking = true;
		currentVideoCount = PreferenceManager.getRewardedVideoCount();
		// The loop ends when SeasonBought becomes true, through purchase or
		// RewardedVideoSetCompleted, or when every video slot has been watched.
		while (!Constants.SeasonBought && currentVideoCount < States.Length)
		{
			if (TapdaqRewardedVideoController.IsVideoLoaded)
			{
				if (States[currentVideoCount].videoStat != RewardedVideoStateController.VideoState.Ready)
				{
					States[currentVideoCount].SetVideoState(RewardedVideoStateController.VideoState.Ready);
				}
			}
			else
			{
				if (States[currentVideoCount].videoStat != RewardedVideoStateController.VideoState.Pending)
				{
					States[currentVideoCount].SetVideoState(RewardedVideoStateController.VideoState.Pending);
				}
				if (!States[currentVideoCount].NoVideoAvailAble.activeSelf)
				{
					States[currentVideoCount].NoVideoAvailAble.SetActive(true);
				}
			}
			yield return new WaitForSeconds(2f);
		}
		RVCoroutineWorking = false;
	}

	/// <summary>
	/// Sets the DLC screen from the loader's state. With all assets loaded, the start and DLC
	/// missions buttons show. Otherwise the download button shows, and a running download is
	/// rejoined; if none is running, purchase info appears only while the season is unbought.
	/// </summary>
	public void ArrowInit()
	{
		if (isAllAssetDownloaded())
		{
			DLC_DownloadMission.SetActive(false);
			StartButton.SetActive(true);
			DLCMissionsButton.gameObject.SetActive(true);
			DLC_DownloadMission_inactive.SetActive(false);
			return;
		}
		DLC_DownloadMission_inactive.SetActive(false);
		DLC_DownloadMission.SetActive(true);
		DownloadOnDemand.SetActive(false);
		StartButton.SetActive(false);
		DLCMissionsButton.gameObject.SetActive(false);
		if (isDownloading())
		{
			snimationUpDown.enabled = false;
			DownloadDataDlc();
		}
		else if (!Constants.SeasonBought)
		{
			purchaseInfo.SetActive(true);
		}
		else
		{
			purchaseInfo.SetActive(false);
		}
	}

	/// <summary>
	/// ArrowInit sets the download widgets first. onDLCMissionsClicked then fills level info and
	/// runs checkDlCDownloadStatus, which can override StartButton and DLC_DownloadMission. The
	/// price label is set last. When the season is unbought, ActiveRewardedVideoButton(true) runs
	/// after the bounce is enabled and turns it back off.
	/// </summary>
	public void OnGoToCraft_Missions()
	{
		ArrowInit();
		RightArrowEpisode.SetActive(false);
		LeftArrowEpisode.SetActive(true);
		USM_MissionsScreen.MoveToPostion(1, false, 0f);
		DLC_craft_MissionsScreen.MoveToPostion(0, false, 0f);
		onDLCMissionsClicked();
		if (Constants.shouldAnimate)
		{
			// One-shot flag: the first visit clears it and records HasUserShowUpdate.
			Constants.shouldAnimate = false;
			PreferenceManager.HasUserShowUpdate = true;
		}
		if (Constants.SeasonBought)
		{
			DownloadingText.text = "Download";
			snimationUpDown.enabled = false;
			ComingSoonRegion.SetActive(true);
		}
		else
		{
			DownloadingText.text = "0.99$";
			snimationUpDown.enabled = true;
			ComingSoonRegion.SetActive(false);
			int rewardedVideoCount = PreferenceManager.getRewardedVideoCount();
			if (PreferenceManager.getFirstTimeSeen())
			{
				ActiveRewardedVideoButton(true);
			}
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Region2Display");
	}

	/// <summary>
	/// Showing the rewarded button scales the download button to 0.6 and stops its bounce. Hiding
	/// it restores the scale to 0.8 and leaves the bounce unchanged.
	/// </summary>
	private void ActiveRewardedVideoButton(bool state)
	{
		if (state)
		{
			RewardedButton.SetActive(true);
			snimationUpDown.enabled = false;
			DLC_DownloadMission.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		}
		else
		{
			RewardedButton.SetActive(false);
			DLC_DownloadMission.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
	}

	public void OutAll()
	{
		USM_MissionsScreen.MoveToPostion(1, false, 0f);
		DLC_craft_MissionsScreen.MoveToPostion(1, false, 0f);
	}

	/// <summary>
	/// Button entry point; it adds an analytics event to the plain OnGoToUSM_Missions.
	/// </summary>
	public void OnGoToUSM_Missions_UI()
	{
		OnGoToUSM_Missions();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Back");
	}

	/// <summary>
	/// The right arrow toward the DLC screen appears only once the player has played levels. The
	/// start and DLC missions buttons, which the craft screen may have hidden, are restored here.
	/// </summary>
	public void OnGoToUSM_Missions()
	{
		if (PreferenceManager.HasUserPlayedLevels)
		{
			RightArrowEpisode.SetActive(true);
		}
		LeftArrowEpisode.SetActive(false);
		USM_MissionsScreen.MoveToPostion(0, false, 0f);
		DLC_craft_MissionsScreen.MoveToPostion(1, false, 0f);
		onNormalMissionsClicked();
		DLC_DownloadMission.SetActive(false);
		StartButton.SetActive(true);
		DLCMissionsButton.gameObject.SetActive(true);
		DLC_DownloadMission_inactive.SetActive(false);
	}

	/// <summary>
	/// Coroutine start. It first aligns the selected levels with the unlocked ones, then advances
	/// boss unlocks, picks the opening tab and sizes the fill bars. After one frame it reads the
	/// discount singleton's running offer.
	/// </summary>
	private IEnumerator Start()
	{
		SetLatestLevel();
		// The boss threshold grows by 5 per unlocked boss. For example, with UnlockBossAt 10 and 2
		// bosses unlocked, UnlockedSniperLevel must be at least 20. Each pass raises
		// NumOfBossesUnlocked, moving the threshold to 25.
		if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel >= SingeltonBase<LevelInfoManager>.Instance.UnlockBossAt + 5 * SingeltonBase<LevelInfoManager>.Instance.NumOfBossesUnlocked)
		{
			// On the first unlock the boss tab opens. On later unlocks UnlockedBossLevel rises by
			// one, up to a cap of 5.
			if (SingeltonBase<LevelInfoManager>.Instance.UnlockBossFirstTime == 0)
			{
				SingeltonBase<LevelInfoManager>.Instance.UnlockBossFirstTime = 1;
				MissionTypeClicked = true;
				onBossMissionsClicked();
				SingeltonBase<LevelInfoManager>.Instance.NumOfBossesUnlocked++;
			}
			else
			{
				SingeltonBase<LevelInfoManager>.Instance.NumOfBossesUnlocked++;
				if (SingeltonBase<LevelInfoManager>.Instance.UnlockedBossLevel + 1 <= 5)
				{
					SingeltonBase<LevelInfoManager>.Instance.UnlockedBossLevel++;
				}
			}
		}
		// The first endless unlock forces the normal tab. Otherwise the tab chosen by the boss
		// branch is kept, or else the last selected type is reopened.
		if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel >= SingeltonBase<LevelInfoManager>.Instance.UnlockEndlessAt && SingeltonBase<LevelInfoManager>.Instance.UnlockEndlessFirstTime == 0)
		{
			SingeltonBase<LevelInfoManager>.Instance.UnlockEndlessFirstTime = 1;
			onNormalMissionsClicked();
		}
		else if (!MissionTypeClicked)
		{
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
			{
				onDLCMissionsClicked();
			}
			else
			{
				onNormalMissionsClicked();
			}
		}
		// Missions passed as a fraction. For example, UnlockedSniperLevel 11 with MissionCount 50
		// gives 10/50 = 0.2. The float cast keeps the division fractional.
		MissionsFillBar.transform.localScale = new Vector3((float)(SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel - 1) / LevelInfoManager.MissionCount, 1f, 1f);
		if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel < SingeltonBase<LevelInfoManager>.Instance.UnlockBossAt)
		{
			BossFillBar.transform.localScale = new Vector3(0f, 1f, 1f);
		}
		else
		{
			// For example, 3 boss levels completed gives 3/5 = 0.6.
			BossFillBar.transform.localScale = new Vector3(SingeltonBase<LevelInfoManager>.Instance.BossLevelsCompleted / 5f, 1f, 1f);
		}
		discountManager = FindObjectOfType<SmartDiscountManager>();
		storeScript = FindObjectOfType<NewStoreScript>();
		yield return new WaitForEndOfFrame();
		discountedGunData = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
		// With no offered gun, the special-offer tab is greyed, its collider is disabled so it
		// cannot be tapped, and the timer shows dashes. The same block appears after a purchase
		// and after a confirmation.
		if (SingeltonBase<SmartDiscountManager>.Instance.GunFound == 0)
		{
			DisabledButtons[3].GetComponent<tk2dSprite>().color = Color.grey;
			DisabledButtons[3].GetComponent<BoxCollider>().enabled = false;
			SpecialOfferTimer.text = "--:--";
		}
		TapdaqRewardedVideoController = FindObjectOfType<RewardedVideoController>();
	}

	/// <summary>
	/// Every frame the remaining time is shown as dd:hh:mm:ss. For example, 1 day 2 h 3 min 4 s
	/// becomes "01:02:03:04". Because this writes every frame, it also replaces any "--:--" set
	/// elsewhere.
	/// </summary>
	private void Update()
	{
		ts = SingeltonBase<SmartDiscountManager>.Instance.RemainingOfferTime();
		SpecialOfferTimer.text = $"{ts.Days:00}:{ts.Hours:00}:{ts.Minutes:00}:{ts.Seconds:00}";
		// When the offer runs out, the end is logged, the discount is recomputed, the new end is
		// set to now plus OfferDays, and the start is logged.
		if (ts.TotalSeconds <= 0.0)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":Ended");
			SingeltonBase<SmartDiscountManager>.Instance.CalculateDiscountForCurrentGun();
			// DateTime is immutable, so AddDays returns a new value that must be assigned back,
			// hence the two steps.
			SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime = System.DateTime.Now;
			SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime = SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime.AddDays(SingeltonBase<SmartDiscountManager>.Instance.OfferDays);
			SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":Started");
		}
	}

	/// <summary>
	/// The level type is set before UpdateLevelInfo and UpdateArrowButtons because both branch on
	/// SelectedLevelType.
	/// </summary>
	public void onNormalMissionsClicked()
	{
		setDisabledButtons(0);
		setSelectedButton(0);
		SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType = LevelInfoManager.LevelType.Missions;
		UpdateLevelInfo(NormalLevelsInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
		UpdateArrowButtons();
		foreach (GameObject modelCamera in _3DModelsCameras)
		{
			modelCamera.SetActive(false);
		}
		RenderPlane.SetActive(false);
		StartButton.SetActive(true);
		DLC_DownloadMission.SetActive(false);
		bossOverlay.SetActive(false);
		EndlessOverlay.SetActive(false);
		DisableSpecialOffersPanel();
		AnimatePanelsOnScreenView();
	}

	public void onBossMissionsClicked()
	{
		setDisabledButtons(1);
		setSelectedButton(1);
		SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType = LevelInfoManager.LevelType.Boss;
		UpdateLevelInfo(BossLevelInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
		UpdateArrowButtons();
		Update3DModelCamera();
		StartButton.SetActive(true);
		DLC_DownloadMission.SetActive(false);
		bossOverlay.SetActive(false);
		EndlessOverlay.SetActive(false);
		DisableSpecialOffersPanel();
		AnimatePanelsOnScreenView();
	}

	/// <summary>
	/// Boss level 1 uses camera 0. SelectedBossLevel must stay between 1 and the camera count.
	/// </summary>
	public void Update3DModelCamera()
	{
		foreach (GameObject modelCamera in _3DModelsCameras)
		{
			modelCamera.SetActive(false);
		}
		_3DModelsCameras[SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel - 1].SetActive(true);
		RenderPlane.SetActive(true);
	}

	/// <summary>
	/// Unlike the other tabs, this one updates no level info or arrows, and leaves the model
	/// cameras as they were while hiding the render plane.
	/// </summary>
	public void onEndlessMissionsClicked()
	{
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughEndlessTutorial())
		{
			missionTutorialManager.EnforcePlayButton();
		}
		setDisabledButtons(2);
		setSelectedButton(2);
		SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType = LevelInfoManager.LevelType.Endless;
		RenderPlane.SetActive(false);
		StartButton.SetActive(true);
		DLC_DownloadMission.SetActive(false);
		bossOverlay.SetActive(false);
		EndlessOverlay.SetActive(false);
		DisableSpecialOffersPanel();
		AnimatePanelsOnScreenView();
	}

	/// <summary>
	/// Handler for DLC_Status_Loader.AssetDownloaded. Clearing the flag ends progressBarCo's loop
	/// at its next one-second tick.
	/// </summary>
	private void AssetDownloaded()
	{
		Progressflag = false;
	}

	/// <summary>
	/// Updates percentage text and bar once per second until AssetDownloaded clears Progressflag.
	/// It then detaches the handler and shows the environment. Progressflag is set before the first
	/// 0.1 s wait.
	/// </summary>
	private IEnumerator progressBarCo()
	{
		int progress = 0;
		Progressflag = true;
		yield return new WaitForSeconds(0.1f);
		while (Progressflag)
		{
			yield return new WaitForSeconds(1f);
			// For example, 42.7 is truncated to 42, shown as "42 %", and scales the bar to 0.42.
			progress = (int)getpercentage();
			progressBar.text = progress + " %";
			ProgressBar.localScale = new Vector3((float)progress / 100f, 1f, 1f);
		}
		DLC_Status_Loader.AssetDownloaded -= AssetDownloaded;
		showEnv();
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Handler for one environment load. It stores the loaded object as craftEnv, activates it, and
	/// removes itself so later bundle loads are not taken.
	/// </summary>
	public void EnvReady(GameObject env)
	{
		EnvironmentLoadingManager.GetInstance()._Environment.craftEnv = env;
		EnvironmentLoadingManager.GetInstance()._Environment.setCurrentEnv(true);
		BundleLoaderManager.OnGameObjectInt -= EnvReady;
	}

	/// <summary>
	/// EnvReady is attached before showDownloadedAsset, so a callback raised during that call is
	/// caught. DownloadComplete then runs without waiting for EnvReady.
	/// </summary>
	public void showEnv()
	{
		if (StatusLoader == null)
		{
			StatusLoader = FindObjectOfType<DLC_Status_Loader>();
		}
		BundleLoaderManager.OnGameObjectInt += EnvReady;
		StatusLoader.showDownloadedAsset(mAssetbundleNames.GetAssetBundleNameS(mAssetbundleNames.AssetBundleName.Env_Craft));
		DownloadComplete();
	}

	/// <summary>
	/// Each StatusLoader accessor here finds the loader in the scene when the field is unset, so
	/// none depends on it being assigned in the inspector.
	/// </summary>
	public float getpercentage()
	{
		if (StatusLoader == null)
		{
			StatusLoader = FindObjectOfType<DLC_Status_Loader>();
		}
		return StatusLoader.getPercentage();
	}

	public void OnDownloadDlc()
	{
		if (StatusLoader == null)
		{
			StatusLoader = FindObjectOfType<DLC_Status_Loader>();
		}
		// A download this screen already follows keeps its one handler and progress loop.
		if (Progressflag)
		{
			return;
		}
		// The handler is attached before LoadAssetData so a completion raised during the call
		// clears the flag.
		DLC_Status_Loader.AssetDownloaded += AssetDownloaded;
		StatusLoader.LoadAssetData();
		// StartCoroutine runs progressBarCo up to its first yield, so Progressflag is already true
		// when this method returns and a repeat call returns early.
		StartCoroutine(progressBarCo());
	}

	private bool isAllAssetDownloaded()
	{
		if (StatusLoader == null)
		{
			StatusLoader = FindObjectOfType<DLC_Status_Loader>();
		}
		return StatusLoader.isAllAssetsLoaded();
	}

	private bool isDownloading()
	{
		if (StatusLoader == null)
		{
			StatusLoader = FindObjectOfType<DLC_Status_Loader>();
		}
		return StatusLoader.isDownloading;
	}

	/// <summary>
	/// Callers pass SelectedDLCLevel - 1, so DLC level 5 checks "level4_craft".
	/// </summary>
	private bool checkCurrentLevelDownloaded(int levelNum)
	{
		string bundleName = "level" + levelNum + "_craft";
		if (StatusLoader == null)
		{
			StatusLoader = FindObjectOfType<DLC_Status_Loader>();
		}
		return StatusLoader.isAssetDownloaded(bundleName);
	}

	/// <summary>
	/// Uses the same mapping as checkCurrentLevelDownloaded: selected DLC level 5 requests
	/// "level4_craft". The button is swapped for a downloading indicator until
	/// OnDemandAssetDownloaded runs.
	/// </summary>
	public void DownloadAssetOnDemand()
	{
		DownloadOnDemand.SetActive(false);
		onDemandDownloading.SetActive(true);
		int levelNum = SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel - 1;
		string bundleName = "level" + levelNum + "_craft";
		if (StatusLoader == null)
		{
			StatusLoader = FindObjectOfType<DLC_Status_Loader>();
		}
		StatusLoader.DownloadAssetOnDemand(bundleName);
		DLC_Status_Loader.OnDemandAssetDownloaded += OnDemandAssetDownloaded;
	}

	/// <summary>
	/// Refreshing the DLC tab reruns UpdateArrowButtons, which brings the start button back once
	/// the bundle is present. The handler then removes itself.
	/// </summary>
	private void OnDemandAssetDownloaded()
	{
		onDemandDownloading.SetActive(false);
		onDLCMissionsClicked();
		DLC_Status_Loader.OnDemandAssetDownloaded -= OnDemandAssetDownloaded;
	}

	/// <summary>
	/// With every asset loaded, the downloaded panel and start button show, and the craft
	/// environment is activated. If the environment is not loaded yet, it is loaded first, and
	/// EnvReady stores it. Otherwise the download panel replaces the start button.
	/// </summary>
	private void checkDlCDownloadStatus()
	{
		if (isAllAssetDownloaded())
		{
			DLC_DownloadMission.SetActive(false);
			StartButton.SetActive(true);
			DLCDownloadPanal.SetActive(false);
			DLCDownloadedPanal.SetActive(true);
			if (EnvironmentLoadingManager.GetInstance()._Environment.craftEnv == null)
			{
				if (StatusLoader == null)
				{
					StatusLoader = FindObjectOfType<DLC_Status_Loader>();
				}
				BundleLoaderManager.OnGameObjectInt += EnvReady;
				StatusLoader.showDownloadedAsset(mAssetbundleNames.GetAssetBundleNameS(mAssetbundleNames.AssetBundleName.Env_Craft));
			}
			else
			{
				EnvironmentLoadingManager.GetInstance()._Environment.setCurrentEnv(true);
			}
		}
		else
		{
			DLC_DownloadMission.SetActive(true);
			DownloadOnDemand.SetActive(false);
			StartButton.SetActive(false);
			DLCDownloadPanal.SetActive(true);
			DLCDownloadedPanal.SetActive(false);
		}
	}

	/// <summary>
	/// The type is set first so UpdateLevelInfo writes the DLC cost and reward fields.
	/// checkDlCDownloadStatus runs after UpdateArrowButtons, so its panel and start-button states
	/// replace the per-level ones. The rewarded-video dialog is closed on every entry.
	/// </summary>
	public void onDLCMissionsClicked()
	{
		SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType = LevelInfoManager.LevelType.DLC;
		setDisabledButtons(0);
		setSelectedButton(0);
		UpdateLevelInfo(DLC_LevelInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel, DLCTitle, DLCTarget, DLCDescription);
		SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType = LevelInfoManager.LevelType.DLC;
		UpdateArrowButtons();
		foreach (GameObject modelCamera in _3DModelsCameras)
		{
			modelCamera.SetActive(false);
		}
		RenderPlane.SetActive(false);
		checkDlCDownloadStatus();
		bossOverlay.SetActive(false);
		EndlessOverlay.SetActive(false);
		DisableSpecialOffersPanel();
		AnimatePanelsOnScreenView();
		RewardedVideoDialog.MoveToPostion(1, false, 0.1f);
	}

	/// <summary>
	/// Only the model at gunModelIndex is shown, and the text meshes update only when an index
	/// matches. An index outside GunsModels hides every model and leaves the old text.
	/// </summary>
	public void onSpecialOffersClicked()
	{
		setDisabledButtons(3);
		setSelectedButton(3);
		SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType = LevelInfoManager.LevelType.SpecialOffer;
		StartButton.SetActive(false);
		DLC_DownloadMission.SetActive(false);
		BuyButton.SetActive(true);
		discountedGunData = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
		for (int i = 0; i < GunsModels.Length; i++)
		{
			if (i == discountedGunData.gunModelIndex)
			{
				GunsModels[discountedGunData.gunModelIndex].SetActive(true);
				UpdateSpecialOfferTextMeshes(discountedGunData);
			}
			else
			{
				GunsModels[i].SetActive(false);
			}
		}
		AnimatePanelsOnScreenView();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":LevelSelection:Show");
	}

	public void DisableSpecialOffersPanel()
	{
		BuyButton.SetActive(false);
		SpecialOfferPanel.MoveToPostion(1, false, 0f);
	}

	/// <summary>
	/// With enough coins, the store buys the gun at the discounted price, the congratulations panel
	/// shows it, the gun is selected, and the normal tab opens. The claim is counted and the offer
	/// restarts with a new end time. Without enough coins, only a coin purchase with the offer's
	/// in-app string starts.
	/// </summary>
	public void onSpecialOfferBuyClicked()
	{
		if (Constants.getPlayerCoins() >= discountedGunData.DiscountedPrice)
		{
			storeScript.gunMoveCounter = discountedGunData.GunId;
			storeScript.DiscountedPrice = discountedGunData.DiscountedPrice;
			storeScript.OnBuyGun();
			CongratsPanel.MoveToPostion(0, false, 0f);
			RewardGuns[discountedGunData.gunModelIndex].SetActive(true);
			RewardAmount.text = string.Empty;
			RewardType.text = string.Empty;
			GunBuyRewradDescription.text = "Gun successfully bought";
			rewardIcon.SetActive(false);
			storeScript.OnSelectGun();
			onNormalMissionsClicked();
			discountManager.LastIAPClaimed++;
			SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":Ended");
			SingeltonBase<SmartDiscountManager>.Instance.CalculateDiscountForCurrentGun();
			// Same two-step reassignment as in Update, because AddDays does not change
			// OfferEndTime in place.
			SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime = System.DateTime.Now;
			SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime = SingeltonBase<SmartDiscountManager>.Instance.OfferEndTime.AddDays(SingeltonBase<SmartDiscountManager>.Instance.OfferDays);
			SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":Started");
			if (SingeltonBase<SmartDiscountManager>.Instance.GunFound == 0)
			{
				DisabledButtons[3].GetComponent<tk2dSprite>().color = Color.grey;
				DisabledButtons[3].GetComponent<BoxCollider>().enabled = false;
				SpecialOfferTimer.text = "--:--";
			}
			SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":BuyButton:GunPurchased");
		}
		else
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun" + SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex + ":BuyButton:IAPCalled");
			InAppHandler.PurchaseCoins(discountedGunData.inappString);
		}
	}

	/// <summary>
	/// Repeats the tail of the coin-buy branch: it selects the gun, counts the claim and recomputes
	/// the discount. It does not buy, reset the end time or log events.
	/// </summary>
	public void onSpecialOfferConfirmation()
	{
		storeScript.OnSelectGun();
		onNormalMissionsClicked();
		discountManager.LastIAPClaimed++;
		SingeltonBase<SmartDiscountManager>.Instance.CalculateDiscountForCurrentGun();
		if (SingeltonBase<SmartDiscountManager>.Instance.GunFound == 0)
		{
			DisabledButtons[3].GetComponent<tk2dSprite>().color = Color.grey;
			DisabledButtons[3].GetComponent<BoxCollider>().enabled = false;
			SpecialOfferTimer.text = "--:--";
		}
	}

	/// <summary>
	/// Only the array length bounds the step. Next is also disabled at the unlocked level by
	/// UpdateArrowButtons. Endless and special-offer types do nothing.
	/// </summary>
	public void OnNextMission()
	{
		switch (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType)
		{
		case LevelInfoManager.LevelType.Missions:
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel < NormalLevelsInfo._LevelData.Length)
			{
				SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel++;
				UpdateArrowButtons();
				UpdateLevelInfo(NormalLevelsInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
			}
			break;
		case LevelInfoManager.LevelType.Boss:
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel < BossLevelInfo._LevelData.Length)
			{
				SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel++;
				UpdateArrowButtons();
				UpdateLevelInfo(BossLevelInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
				Update3DModelCamera();
			}
			break;
		case LevelInfoManager.LevelType.DLC:
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel < DLC_LevelInfo._LevelData.Length)
			{
				SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel++;
				UpdateArrowButtons();
				UpdateLevelInfo(DLC_LevelInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel, DLCTitle, DLCTarget, DLCDescription);
			}
			break;
		}
	}

	/// <summary>
	/// Levels are 1-based, so the lower bound is 1. UpdateLevelInfo would index entry -1 below
	/// that.
	/// </summary>
	public void OnPreviousMission()
	{
		switch (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType)
		{
		case LevelInfoManager.LevelType.Missions:
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel > 1)
			{
				SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel--;
				UpdateArrowButtons();
				UpdateLevelInfo(NormalLevelsInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel, MissionTitle, MissionTarget, MissionDescription);
			}
			break;
		case LevelInfoManager.LevelType.Boss:
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel > 1)
			{
				SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel--;
				UpdateArrowButtons();
				UpdateLevelInfo(BossLevelInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
				Update3DModelCamera();
			}
			break;
		case LevelInfoManager.LevelType.DLC:
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel > 1)
			{
				SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel--;
				UpdateArrowButtons();
				UpdateLevelInfo(DLC_LevelInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel, DLCTitle, DLCTarget, DLCDescription);
			}
			break;
		}
	}

	/// <summary>
	/// The migration runs once per player: while SetPreferenceForOldPlayers is 0, the unlocked
	/// level is recomputed from XP, then the flag is set to 1. On every call, the selected levels
	/// reset to the unlocked ones.
	/// </summary>
	public void SetLatestLevel()
	{
		int setPreferenceForOldPlayers = SingeltonBase<LevelInfoManager>.Instance.SetPreferenceForOldPlayers;
		if (isFirstTime)
		{
			if (SingeltonBase<LevelInfoManager>.Instance.SetPreferenceForOldPlayers == 0)
			{
				if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel != GetLatestLevel())
				{
					SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel = GetLatestLevel();
				}
				SingeltonBase<LevelInfoManager>.Instance.SetPreferenceForOldPlayers = 1;
			}
			isFirstTime = false;
		}
		SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel = SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel;
		SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel = SingeltonBase<LevelInfoManager>.Instance.UnlockedDLCLevel;
	}

	/// <summary>
	/// Returns 1 before the gameplay tutorial. Otherwise it returns the last 1-based index whose
	/// MinimumXP is at most the player's XP. For example, MinimumXP {0, 100, 250} with 180 XP gives
	/// 2. It returns 0 when no entry qualifies or the array is empty.
	/// </summary>
	public int GetLatestLevel()
	{
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{
			return 1;
		}
		int playerXp = Constants.getPlayerXp();
		int result = 0;
		for (int i = 0; i < NormalLevelsInfo._LevelData.Length; i++)
		{
			if (playerXp >= NormalLevelsInfo._LevelData[i].MinimumXP)
			{
				result = i + 1;
			}
		}
		return result;
	}

	/// <summary>
	/// LvlNum is 1-based and must lie in 1..Length because entry LvlNum - 1 is read. For example,
	/// level 3 of 20 shows "3/20". Costs go to the DLC or main fields by SelectedLevelType. Every
	/// mission image is hidden before the selected one is shown, so at most one stays visible.
	/// </summary>
	public void UpdateLevelInfo(Sniper3DLevelInfo levelInfoObject, int LvlNum, TextMesh TitleObj, TextMesh TargetObj, TextMesh DescObj)
	{
		TitleObj.text = LvlNum + "/" + levelInfoObject._LevelData.Length;
		TargetObj.text = levelInfoObject._LevelData[LvlNum - 1].Target;
		DescObj.text = Constants.ResolveTextSize(levelInfoObject._LevelData[LvlNum - 1].Intel, 25);
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
		{
			DLC_EnergyValue.text = levelInfoObject._LevelData[LvlNum - 1].EnergyCost.ToString();
			DLC_GoldValue.text = levelInfoObject._LevelData[LvlNum - 1].CashCost.ToString();
			DLC_XPValue.text = levelInfoObject._LevelData[LvlNum - 1].RewardXP.ToString();
		}
		else
		{
			EnergyValue.text = levelInfoObject._LevelData[LvlNum - 1].EnergyCost.ToString();
			GoldValue.text = levelInfoObject._LevelData[LvlNum - 1].CashCost.ToString();
			XPValue.text = levelInfoObject._LevelData[LvlNum - 1].RewardXP.ToString();
		}
		foreach (Sniper3DLevelData levelData in levelInfoObject._LevelData)
		{
			if (levelData.MissionImage)
			{
				levelData.MissionImage.SetActive(false);
			}
		}
		if (levelInfoObject._LevelData[LvlNum - 1].MissionImage)
		{
			levelInfoObject._LevelData[LvlNum - 1].MissionImage.SetActive(true);
		}
	}

	/// <summary>
	/// After the chosen entry is hidden, the lock checks apply whatever i is. A locked boss or
	/// endless tab also hides its entry and shows its locked button.
	/// </summary>
	public void setDisabledButtons(int i)
	{
		for (int j = 0; j < DisabledButtons.Length; j++)
		{
			if (j == i)
			{
				DisabledButtons[j].SetActive(false);
			}
			else
			{
				DisabledButtons[j].SetActive(true);
			}
		}
		if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel < SingeltonBase<LevelInfoManager>.Instance.UnlockBossAt)
		{
			DisabledButtons[1].SetActive(false);
			BossLockedButton.SetActive(true);
		}
		if (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel < SingeltonBase<LevelInfoManager>.Instance.UnlockEndlessAt)
		{
			DisabledButtons[2].SetActive(false);
			EndlessLockedButton.SetActive(true);
		}
	}

	/// <summary>
	/// Exactly one entry stays active, or none when i is out of range.
	/// </summary>
	public void setSelectedButton(int i)
	{
		for (int j = 0; j < SelectedButtons.Length; j++)
		{
			if (j == i)
			{
				SelectedButtons[j].SetActive(true);
			}
			else
			{
				SelectedButtons[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// All four arrows are reset to enabled and white, then the current type greys Prev at level 1
	/// and Next at its unlocked level. Endless and special offer leave all four enabled.
	/// </summary>
	public void UpdateArrowButtons()
	{
		PrevButton.enabled = true;
		PrevButton.GetComponent<tk2dSprite>().color = Color.white;
		DLCPrevButton.enabled = true;
		DLCPrevButton.GetComponent<tk2dSprite>().color = Color.white;
		NextButton.enabled = true;
		NextButton.GetComponent<tk2dSprite>().color = Color.white;
		DLCNextButton.enabled = true;
		DLCNextButton.GetComponent<tk2dSprite>().color = Color.white;
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
		{
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel == 1)
			{
				PrevButton.enabled = false;
				PrevButton.GetComponent<tk2dSprite>().color = Color.gray;
			}
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel == SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel)
			{
				NextButton.enabled = false;
				NextButton.GetComponent<tk2dSprite>().color = Color.gray;
			}
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
		{
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel == 1)
			{
				PrevButton.enabled = false;
				PrevButton.GetComponent<tk2dSprite>().color = Color.gray;
			}
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel == SingeltonBase<LevelInfoManager>.Instance.UnlockedBossLevel)
			{
				NextButton.enabled = false;
				NextButton.GetComponent<tk2dSprite>().color = Color.gray;
			}
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
		{
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel == 1)
			{
				DLCPrevButton.enabled = false;
				DLCPrevButton.GetComponent<tk2dSprite>().color = Color.gray;
			}
			if (SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel == SingeltonBase<LevelInfoManager>.Instance.UnlockedDLCLevel)
			{
				DLCNextButton.enabled = false;
				DLCNextButton.GetComponent<tk2dSprite>().color = Color.gray;
			}
			// DLC levels 1 to 3 never need an on-demand download. From level 4 the
			// previous-numbered bundle must exist; for example, level 4 checks "level3_craft".
			if (!checkCurrentLevelDownloaded(SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel - 1) && SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel > 3)
			{
				DLCDownloadedPanal.SetActive(false);
				DLCDownloadPanal.SetActive(true);
				StartButton.SetActive(false);
				DownloadOnDemand.SetActive(true);
			}
			else
			{
				DLCDownloadedPanal.SetActive(true);
				DLCDownloadPanal.SetActive(false);
				StartButton.SetActive(true);
				DownloadOnDemand.SetActive(false);
			}
		}
	}

	/// <summary>
	/// After the first boss unlock this simply opens the tab. Otherwise the count is shown:
	/// UnlockBossAt 10 with no bosses unlocked reads "Play 9 Missions to unlock". The missions
	/// panel slides out and back in through the completion callback.
	/// </summary>
	public void showBossUnlockRequirementMsg()
	{
		if (SingeltonBase<LevelInfoManager>.Instance.UnlockBossFirstTime == 1)
		{
			onBossMissionsClicked();
			return;
		}
		bossOverlay.SetActive(true);
		bossOverlayText.text = "Play " + (SingeltonBase<LevelInfoManager>.Instance.UnlockBossAt + 5 * SingeltonBase<LevelInfoManager>.Instance.NumOfBossesUnlocked - 1) + " Missions to unlock";
		StartButton.SetActive(false);
		DLC_DownloadMission.SetActive(false);
		UpdateLevelInfo(BossLevelInfo, SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel, MissionTitle, MissionTarget, MissionDescription);
		DisableSpecialOffersPanel();
		SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
		EndlessPanelTween.MoveToPostion(1, false, 0.1f);
		if (DLCMissionsButton.gameObject.activeSelf)
		{
			DLCMissionsButton.MoveToPostion(1, false, 0.1f);
		}
		MissionsPanel.MoveToPostion(1, false, 0.1f, delegate
		{
			MissionsPanel.MoveToPostion(0, false, 0.1f);
		});
	}

	/// <summary>
	/// After the first unlock this opens the tab. Otherwise, for example, UnlockEndlessAt 15 reads
	/// "Play 14 Missions to unlock".
	/// </summary>
	public void showEndlessUnlockRequirementMsg()
	{
		if (SingeltonBase<LevelInfoManager>.Instance.UnlockEndlessFirstTime == 1)
		{
			onEndlessMissionsClicked();
			return;
		}
		EndlessOverlay.SetActive(true);
		EndlessOverlayText.text = "Play " + (SingeltonBase<LevelInfoManager>.Instance.UnlockEndlessAt - 1) + " Missions to unlock";
		StartButton.SetActive(false);
		DLC_DownloadMission.SetActive(false);
		DisableSpecialOffersPanel();
		SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
		MissionsPanel.MoveToPostion(1, false, 0.1f);
		if (DLCMissionsButton.gameObject.activeSelf)
		{
			DLCMissionsButton.MoveToPostion(1, false, 0.1f);
		}
		EndlessPanelTween.MoveToPostion(0, false, 0.1f);
	}

	/// <summary>
	/// The scale is reset to one before the ping-pong tween starts, so the pulse begins from normal
	/// size.
	/// </summary>
	public void UpdateSpecialOfferTextMeshes(SmartDiscountManager.DiscountedGunData discountedGunData)
	{
		OriginalPriceText.text = discountedGunData.OriginalPrice.ToString();
		DiscountedPriceText.text = discountedGunData.DiscountedPrice.ToString();
		DiscountedPriceText.transform.localScale = Vector3.one;
		LeanTween.scale(DiscountedPriceText.gameObject, Vector2.one * 2f, 0.5f).setLoopPingPong();
		DiscountText.text = discountedGunData.DiscountPercentage + "%";
		DiscountText1.text = discountedGunData.DiscountPercentage + "%";
		SniperName.text = discountedGunData.GunName;
	}

	/// <summary>
	/// Called only by name through Invoke in AnimatePanelsOnScreenView, so renaming it breaks that
	/// call without a compile error.
	/// </summary>
	private void RegularMissionsIn()
	{
		MissionsPanel.MoveToPostion(0, false, 0.1f);
	}

	/// <summary>
	/// For each type, the other panels slide out and the matching one in. The missions panel enters
	/// after 0.5 s, the boss view slides the missions panel out and back, and the DLC button enters
	/// after 1.6 s while the coming-soon panel leaves.
	/// </summary>
	public void AnimatePanelsOnScreenView()
	{
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
		{
			SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
			Invoke("RegularMissionsIn", 0.5f);
			EndlessPanelTween.MoveToPostion(1, false, 0.1f);
			if (DLCMissionsButton.gameObject.activeSelf)
			{
				DLCMissionsButton.MoveToPostion(1, false, 0.1f);
			}
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
		{
			SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
			EndlessPanelTween.MoveToPostion(1, false, 0.1f);
			if (DLCMissionsButton.gameObject.activeSelf)
			{
				DLCMissionsButton.MoveToPostion(1, false, 0.1f);
			}
			MissionsPanel.MoveToPostion(1, false, 0.1f, delegate
			{
				MissionsPanel.MoveToPostion(0, false, 0.1f);
			});
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
		{
			SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
			MissionsPanel.MoveToPostion(1, false, 0.1f);
			if (DLCMissionsButton.gameObject.activeSelf)
			{
				DLCMissionsButton.MoveToPostion(1, false, 0.1f);
			}
			EndlessPanelTween.MoveToPostion(0, false, 0.1f);
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.SpecialOffer)
		{
			MissionsPanel.MoveToPostion(1, false, 0.1f);
			EndlessPanelTween.MoveToPostion(1, false, 0.1f);
			SpecialOfferPanel.MoveToPostion(0, false, 0.1f);
			if (DLCMissionsButton.gameObject.activeSelf)
			{
				DLCMissionsButton.MoveToPostion(1, false, 0.1f);
			}
		}
		else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
		{
			MissionsPanel.MoveToPostion(1, false, 0.1f);
			EndlessPanelTween.MoveToPostion(1, false, 0.1f);
			SpecialOfferPanel.MoveToPostion(1, false, 0.1f);
			// The string must match DLCMissionsCall's name, because Invoke looks it up at run
			// time.
			Invoke("DLCMissionsCall", 1.6f);
			comingSoonPanal.MoveToPostion(1, false, 0.1f);
			Constants.isComingSoon = false;
		}
	}

	/// <summary>
	/// The button's active state is checked when the call fires, because ArrowInit or
	/// checkDlCDownloadStatus may change it during the 1.6 s delay.
	/// </summary>
	private void DLCMissionsCall()
	{
		if (DLCMissionsButton.gameObject.activeSelf)
		{
			DLCMissionsButton.MoveToPostion(0, false, 0.1f);
		}
	}
}
