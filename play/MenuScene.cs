using UnityEngine;

namespace Play
{
	/// <summary>
	/// The "Menu" scene: MainMenu with its screens, the mission window (LevelWindowManager) with the
	/// mission, boss and DLC lists from the level data, the four serial-hunt episode screens with
	/// their mission buttons, the store, the in-app screen and the tutorials. Every screen is a panel
	/// that starts hidden; MainMenu moves them in.
	/// </summary>
	static class MenuScene
	{
		const int GunCount = 28;

		public static void Build()
		{
			Make.Obj("MenuCamera").AddComponent<Camera>();
			MainMenu menu = Make.Add<MainMenu>("MainMenu");
			GameObject ui = Make.Obj("MenuUI");

			Make.Fill(menu, ui, "MainMenuBottomBar", "StoreCategoryBottom", "BackButton", "OptionsMenu", "Main2", "Energy", "Health",
				"Leaderboard", "LevelsTraining", "RateUs", "LevelUp", "StoreTitle", "OffersButtons", "GunsModel", "CategoryUpgradeSection",
				"MachineBottomBar", "RifleBottomBar", "SpecialBottomBar", "UpgradeSectionBottomBar", "UpgradeSectionUpgradePanel",
				"UpgradeSectionTimer", "UpgradeSectionButtons", "ButtonsCategorySection", "SniperAlertText", "ConnectingScreen", "BG",
				"-tutorialFlow1", "-tutorialFlow2", "-tutorialFlow4", "-tutorialFlow5",
				"energyRefillSound", "energyConsumedSound", "levelUpSound", "suggestionScreen", "LevelSelectScreen", "sparks");
			menu.BG.gameObject.AddComponent<AudioSource>();
			Make.Fill(menu, menu.OptionsMenu.gameObject, "soundLabel", "musicLabel", "notificationLabel");
			Make.Fill(menu, menu.Energy.gameObject, "energyTime");
			Make.Fill(menu, menu.Health.gameObject, "healthTime");
			Make.Fill(menu, menu.LevelUp.gameObject, "levelUpScreenVal", "levelUpScreenReward");
			Make.Fill(menu, menu.Leaderboard.gameObject, "position", "killCount");
			Make.Fill(menu, menu.ConnectingScreen.gameObject, "connectingScreenTxt");

			// The top bar: balances, XP level and bar, energy bar and its units.
			GameObject top = Make.Obj("TopBar", ui);
			Make.Fill(menu, top, "coinCurrency", "cashCurrency", "levelNumber", "levelBar", "EnergyBar", "SigIn_Btn", "SwapOutBtn");
			Make.Add<Animation>("EnergyBarShine", menu.EnergyBar.gameObject);
			menu.SwapOutBtn.AddComponent<ScaleAnimation>();
			menu.energyBars = Make.Many(EnergyManager.MaxEnergy, i => Make.Obj("EnergyUnit" + (i + 1), top));
			menu.healthBars = new GameObject[0];
			menu.fire = new ParticleEmitter[0];

			// The rotating environment view and the player model in front of it.
			menu.environmentCamera = Make.Add<Camera>("EnvironmentCamera").transform;
			menu.MenuPlayerModel = Make.Obj("MenuPlayerModel");
			menu.anim = menu.MenuPlayerModel.AddComponent<Animator>();

			RewardedVideoUIController freeGems = Make.Add<RewardedVideoUIController>("FreeGemsButton", menu.MainMenuBottomBar.gameObject);
			freeGems.controller = Object.FindObjectOfType<RewardedVideoController>();
			// The label is the button's part that hides while no video is loaded; the not-available
			// message sits beside the button.
			Make.Fill(freeGems, freeGems.gameObject, "ShowAdButtonText");
			Make.Fill(freeGems, menu.MainMenuBottomBar.gameObject, "-RewardedVideoTitleText");

			GameObject store = Make.Obj("Store", ui);
			menu.StorePrefab = store;
			store.AddComponent<NewStoreScript>().gunModels = Make.Many(GunCount, i => Make.Obj("GunModel" + (i + 1), store));

			menu.IAPScreen = Make.Panel("IAPScreen", ui);
			menu.IAPScreen.gameObject.AddComponent<IAPScreenManager>();
			InAppScreenHandler inApp = Make.Add<InAppScreenHandler>("InAppContent", menu.IAPScreen.gameObject);
			Make.Fill(inApp, inApp.gameObject, "coinCurrency", "cashCurrency", "CoinsPanel", "CashPanel");

			// The error screen shows itself by activating its object.
			menu.errorScreen = Make.Add<ErrorScreenHandler>("ErrorScreen", ui, false);
			menu.errorScreen.messageText = Make.Text("ErrorMessage", menu.errorScreen.gameObject);

			menu.LevelModes = Make.Panel("LevelModes", ui);
			Make.Fill(menu.LevelModes.gameObject.AddComponent<GameModes>(), menu.LevelModes.gameObject, "-PlayerModelCamera");

			menu.LevelsSerial = Make.Many(Levels.Episodes, i => Episode(i + 1, ui));
			menu.LevelsMain = MissionWindow(ui);

			Make.Add<Sniper3DLevelManager>("Sniper3DLevelManager");
			Sniper3DMenuTutorialManager tutorial = Make.Add<Sniper3DMenuTutorialManager>("MenuTutorial", ui);
			tutorial.tutorialObjects = new GameObject[] { Make.Obj("TapPlayHint", tutorial.gameObject), Make.Obj("TapStartHint", tutorial.gameObject) };
		}

		/// <summary>
		/// A serial-hunt episode screen: its mission buttons "1".."N" (one per mission of the
		/// episode in the level data) under a LevelButtonsInitializer, with the selected mission's
		/// message and reward beside them.
		/// </summary>
		static AnimateTweenUsingPositionArray Episode(int episode, GameObject ui)
		{
			AnimateTweenUsingPositionArray screen = Make.Panel("LevelsSerial" + episode, ui);
			LevelButtonsInitializer buttons = Make.Add<LevelButtonsInitializer>("MissionButtons", screen.gameObject);
			Make.Fill(buttons, screen.gameObject, "message", "reward");
			buttons.content = buttons.transform;

			LevelData[] missions = Levels.Missions(episode.ToString());
			Sniper3DLevelData[] shown = Levels.List(episode.ToString());
			for (int i = 0; i < missions.Length; i++)
			{
				GameObject go = Make.Button((i + 1).ToString(), buttons.gameObject);
				go.transform.localPosition = new Vector3(150f * i, 0f, 0f);
				LevelButtonController button = go.AddComponent<LevelButtonController>();
				button.episode = episode;
				button.unlockXP = shown[i].MinimumXP;
				button.type = missions[i].missionType == LevelData.MissionType.PointAtoB ? LevelButtonController.MissionType.AtoB : LevelButtonController.MissionType.StandAndDeliever;
				button.message = missions[i].Level_Message;
				button.reward = missions[i].CashReward;
				button.currentState = Make.Obj("CurrentState", go);
				button.currentState.AddComponent<tk2dSprite>();
				// The scene's label and bar are those of a mastered mission: LevelButtonController keeps them then.
				Make.Text("MasteryPercecntage", button.currentState, "100% Mastered");
				button.bar = Make.Obj("MasteryBar", button.currentState).transform;
				button.lockedState = Make.Obj("LockedState", go);
				Make.Text("UnlockConditionText", button.lockedState);
				button.missionNoTxt = new TextMesh[] { Make.Text("MissionNumber", go) };
				button.KPCount = new TextMesh[] { Make.Text("KillPoints", go) };
			}
			return screen;
		}

		/// <summary>
		/// The mission window (MainMenu.LevelsMain): the regular missions screen with the mission,
		/// boss, endless and special-offer tabs, and the DLC episode screen with its download,
		/// purchase and rewarded-video unlock.
		/// </summary>
		static AnimateTweenUsingPositionArray MissionWindow(GameObject ui)
		{
			AnimateTweenUsingPositionArray panel = Make.Panel("LevelsMain", ui);
			GameObject root = panel.gameObject;
			LevelWindowManager window = root.AddComponent<LevelWindowManager>();
			Make.Fill(window, root, "USM_MissionsScreen", "DLC_craft_MissionsScreen", "MissionsPanel", "EndlessPanelTween", "MissionsButtons",
				"DLCMissionsButton", "SpecialOfferPanel", "comingSoonPanal", "RewardedVideoDialog", "CongratsPanel", "-menuScreenModel",
				"RenderPlane", "missionTutorialManager");
			DLC_UIController episodes = root.AddComponent<DLC_UIController>();
			episodes.RegularMissionScreen = window.USM_MissionsScreen;
			episodes.DLC_MissionsScreen = window.DLC_craft_MissionsScreen;
			Make.Fill(window.missionTutorialManager, window.missionTutorialManager.gameObject, "-endlessTabHint", "-playButtonHint");

			window.NormalLevelsInfo = LevelInfo("NormalLevelsInfo", root, "1");
			window.BossLevelInfo = LevelInfo("BossLevelInfo", root, "Boss");
			window.DLC_LevelInfo = LevelInfo("DLC_LevelInfo", root, "DLC");
			window.StatusLoader = SingeltonBase<DLC_Status_Loader>.Instance;

			// The regular missions screen.
			GameObject missions = window.USM_MissionsScreen.gameObject;
			Make.Fill(window, window.MissionsPanel.gameObject, "MissionTitle", "MissionTarget", "MissionDescription", "EnergyValue", "GoldValue",
				"XPValue", "LevelsPanel");
			Make.Fill(window, missions, "PrevButton", "NextButton", "StartButton", "RightArrowEpisode", "-LeftArrowEpisode", "MissionsFillBar",
				"BossFillBar", "-bossOverlay", "-EndlessOverlay");
			Make.Fill(window, window.bossOverlay, "bossOverlayText");
			Make.Fill(window, window.EndlessOverlay, "EndlessOverlayText");
			Make.Fill(window, window.EndlessPanelTween.gameObject, "EndlessPanel");
			// Tabs 0 missions, 1 boss, 2 endless, 3 special offer; the locked boss and endless tabs show while locked.
			string[] tabs = { "MissionsTab", "BossTab", "EndlessTab", "SpecialOfferTab" };
			GameObject tabBar = window.MissionsButtons.gameObject;
			window.DisabledButtons = Make.Many(tabs.Length, i => Make.Button(tabs[i], tabBar));
			window.SelectedButtons = Make.Many(tabs.Length, i => Make.Obj(tabs[i] + "Selected", tabBar));
			Make.Fill(window, tabBar, "-BossLockedButton", "-EndlessLockedButton");
			window._3DModelsCameras = Make.Many(window.BossLevelInfo._LevelData.Length, i => Make.Add<Camera>("BossCamera" + (i + 1), root).gameObject);

			// The special offer: the offered gun, its prices, and the congratulations on a purchase.
			Make.Fill(window, window.SpecialOfferPanel.gameObject, "OriginalPriceText", "DiscountedPriceText", "DiscountText", "DiscountText1",
				"SpecialOfferTimer", "SniperName", "BuyButton");
			window.GunsModels = Make.Many(GunCount, i => Make.Obj("OfferGun" + (i + 1), window.SpecialOfferPanel.gameObject));
			Make.Fill(window, window.CongratsPanel.gameObject, "RewardAmount", "RewardType", "GunBuyRewradDescription", "rewardIcon");
			window.RewardGuns = Make.Many(GunCount, i => Make.Obj("RewardGun" + (i + 1), window.CongratsPanel.gameObject));

			// The DLC episode screen.
			GameObject dlc = window.DLC_craft_MissionsScreen.gameObject;
			Make.Fill(window, dlc, "DLCTitle", "DLCTarget", "DLCDescription", "DLC_EnergyValue", "DLC_GoldValue", "DLC_XPValue", "DLCPrevButton",
				"DLCNextButton", "DownloadingText", "DownloadOnDemand", "-onDemandDownloading", "-DownloadingBar",
				"DLC_DownloadMission", "-DLC_DownloadMission_inactive", "-purchaseInfo", "ComingSoonRegion", "-RewardedButton", "DownloadDlcButton",
				"DLCDownloadPanal", "DLCDownloadedPanal");
			// The percentage and its bar are shown with the downloading bar.
			Make.Fill(window, window.DownloadingBar, "progressBar", "ProgressBar");
			window.snimationUpDown = window.DLC_DownloadMission.AddComponent<ScaleAnimation_new2>();

			// Unlocking the episode with rewarded videos: one state per video.
			GameObject videos = window.RewardedVideoDialog.gameObject;
			Make.Fill(window, videos, "VideosWatched", "ShowRewardedVideoButton");
			Make.Fill(window.ShowRewardedVideoButton, window.ShowRewardedVideoButton.gameObject, "LockedButton", "-UnLockedButton");
			window.States = Make.Many(Constants.TotalRewardedVideoCount, i =>
			{
				RewardedVideoStateController state = Make.Add<RewardedVideoStateController>("Video" + (i + 1), videos);
				Make.Fill(state, state.gameObject, "-NoVideoAvailAble", "PendingObject", "-ReadyObject", "-WatchedObject");
				return state;
			});
			return panel;
		}

		static Sniper3DLevelInfo LevelInfo(string name, GameObject parent, string list)
		{
			Sniper3DLevelInfo info = Make.Add<Sniper3DLevelInfo>(name, parent);
			info._LevelData = Levels.List(list);
			return info;
		}

		/// <summary>
		/// "LoadingScene": SwitchScreenScript loads the scene named by SwitchScreenScript.Target.
		/// </summary>
		public static void BuildLoading()
		{
			Make.Add<SwitchScreenScript>("SwitchScreen");
			Make.Text("LoadingText", null, "Loading...");
		}
	}
}
