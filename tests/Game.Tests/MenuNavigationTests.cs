using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A player who has been through the first mission and both tutorials, with the given progress,
	/// on a freshly loaded menu.
	/// </summary>
	static class MenuPlayer
	{
		/// <summary>
		/// Prefs and tutorial flags are written before the menu scene loads, so the menu reads them
		/// as it starts. The defaults put a player on mission 2 with no experience.
		/// </summary>
		public static MainMenu Returning(int unlocked = 2, int xp = 0)
		{
			GameRun.Boot();
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
			SingeltonBase<LevelInfoManager>.Instance.SetPreferenceForOldPlayers = 1;
			SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel = unlocked;
			PlayerPrefs.SetInt("experience", xp);
			Host.LoadScene("Menu");
			// The 1 s wait lets the opening tweens finish, so Shown gives a settled answer.
			GameRun.Wait(1f);
			return GameRun.Find<MainMenu>();
		}

		/// <summary>
		/// The first entry of positions is taken as the on-screen place; 0.01 allows for float
		/// rounding where the tween ends.
		/// </summary>
		public static bool Shown(AnimateTweenUsingPositionArray panel)
		{
			return Vector3.Distance(panel.transform.localPosition, panel.positions[0]) < 0.01f;
		}

		/// <summary>
		/// The back key, after the 2 s input lock of the last selection has run out.
		/// </summary>
		public static void Back()
		{
			GameRun.Wait(1.5f);
			Host.PressKey(KeyCode.Escape);
			// This second wait gives the closing tween time to reach its end before the caller
			// checks Shown.
			GameRun.Wait(1f);
		}
	}

	public class MenuNavigationTests
	{
		[Fact]
		public void BackKeyMovesBackScreenByScreenAndQuitsOnTheStartScreen()
		{
			MainMenu menu = MenuPlayer.Returning();
			GameRun.Send("MainMenu", "OnOptionsPressed");
			GameRun.Wait(0.5f);
			// Locked for 2 s after a selection.
			Host.PressKey(KeyCode.P);
			GameRun.Wait(0.5f);
			Assert.Equal(MainMenu.View.OPTIONS, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.OptionsMenu));
			MenuPlayer.Back();
			Assert.Equal(MainMenu.View.START, menu.currentView);
			Assert.False(MenuPlayer.Shown(menu.OptionsMenu));

			GameRun.Tap("MainMenu", "OnUpgradePressed");
			Assert.True(MenuPlayer.Shown(menu.UpgradeSectionBottomBar));
			MenuPlayer.Back();
			// Back from the upgrade screen lands on START2, not on START where it was opened from.
			Assert.Equal(MainMenu.View.START2, menu.currentView);
			Assert.False(MenuPlayer.Shown(menu.UpgradeSectionBottomBar));

			GameRun.Tap("MainMenu", "OnStoreButtonPressed");
			Assert.Equal(MainMenu.View.STOREMAIN, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.StoreTitle));
			MenuPlayer.Back();
			Assert.Equal(MainMenu.View.START2, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.Main2));
			// From START2 the back key walks the episode screen and then the mission screen before
			// it returns to START.
			MenuPlayer.Back();
			Assert.Equal(MainMenu.View.LEVELSSERIAL, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.LevelsSerial[0]));
			MenuPlayer.Back();
			Assert.Equal(MainMenu.View.LEVELSMAIN, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.LevelsMain));
			MenuPlayer.Back();
			Assert.Equal(MainMenu.View.START, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.MainMenuBottomBar));
			Assert.False(MenuPlayer.Shown(menu.LevelsMain));
			// A quit is requested only when back is pressed on START itself.
			Assert.False(Host.QuitRequested);
			MenuPlayer.Back();
			Assert.True(Host.QuitRequested);
		}

		[Fact]
		public void WithoutKillPointsAMissionPickedOnAnEpisodeScreenKeepsThatScreenAndBackLeavesIt()
		{
			MainMenu menu = MenuPlayer.Returning();
			// The rule under test holds only with no kill points, and a returning player starts
			// with none.
			Assert.Equal(0, Constants.CachedServerData_GangBO.killPoints);
			GameRun.Tap("MainMenu", "OnSerialHuntPressed1");
			// The mission button is found by its name "2". Picking it keeps the episode screen
			// open and leaves Main2 hidden.
			GameRun.Tap("2", "OnSerialHuntPressed");
			Assert.Equal(MainMenu.View.LEVELSSERIAL, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.LevelsSerial[0]));
			Assert.False(MenuPlayer.Shown(menu.Main2));
			MenuPlayer.Back();
			Assert.Equal(MainMenu.View.LEVELSMAIN, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.LevelsMain));
		}

		[Fact]
		public void BackKeyClosesEnergyThenHealthThenInAppBeforeLeavingTheScreen()
		{
			MainMenu menu = MenuPlayer.Returning();
			// The three popups stack in this order, and the back key closes them in reverse.
			GameRun.Send("MainMenu", "OnOffersPressed");
			GameRun.Send("MainMenu", "OnEnergyPressed");
			GameRun.Send("MainMenu", "OnHealthPressed");
			GameRun.Wait(1f);
			MenuPlayer.Back();
			Assert.False(MenuPlayer.Shown(menu.Energy));
			Assert.True(MenuPlayer.Shown(menu.Health));
			MenuPlayer.Back();
			Assert.False(MenuPlayer.Shown(menu.Health));
			Assert.True(MenuPlayer.Shown(menu.IAPScreen));
			MenuPlayer.Back();
			Assert.False(MenuPlayer.Shown(menu.IAPScreen));
			// Closing the last popup leaves the screen without asking to quit.
			Assert.False(Host.QuitRequested);

			// Until the menu tutorial is done, the back key does nothing.
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(false);
			MenuPlayer.Back();
			Assert.False(Host.QuitRequested);
		}

		[Fact]
		public void GameModesOpenTrainingCampaignAndSurvival()
		{
			MainMenu menu = MenuPlayer.Returning();
			GameModes modes = menu.LevelModes.GetComponent<GameModes>();
			GameRun.Tap("MainMenu", "OnTrainingMode");
			Assert.True(MenuPlayer.Shown(menu.LevelsTraining));
			MenuPlayer.Back();
			Assert.Equal(MainMenu.View.LEVELMODES, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.LevelModes));
			// Coming back to the modes screen turns its player model camera on again.
			Assert.True(modes.PlayerModelCamera.activeSelf);
			MenuPlayer.Back();
			Assert.Equal(MainMenu.View.START, menu.currentView);
			Assert.False(MenuPlayer.Shown(menu.LevelModes));

			GameRun.Tap("MainMenu", "OnCampaignMode");
			LevelWindowManager window = GameRun.Find<LevelWindowManager>();
			Assert.Equal(MainMenu.View.LEVELSMAIN, menu.currentView);
			Assert.True(MenuPlayer.Shown(menu.LevelsMain) && MenuPlayer.Shown(window.USM_MissionsScreen));
			// With the default progress of 2, the window opens on mission 2 of 30.
			Assert.Equal("2/30", GameRun.Text("MissionTitle"));
			MenuPlayer.Back();

			// Survival opens the mission screen on its Endless tab, still locked here.
			GameRun.Tap("MainMenu", "OnSurvivalMode");
			// Survival takes longer to open than the other modes, so this waits 2 s.
			GameRun.Wait(2f);
			Assert.Equal("Survival", Constants.LevelType);
			Assert.True(MenuPlayer.Shown(menu.LevelsMain) && MenuPlayer.Shown(window.USM_MissionsScreen));
			Assert.True(window.EndlessOverlay.activeInHierarchy);
			Assert.Equal("Play 19 Missions to unlock", window.EndlessOverlayText.text);
		}

		[Fact]
		public void SoundMusicAndNotificationTogglesFlipPrefsAndLabelsInMenuAndPause()
		{
			MainMenu menu = MenuPlayer.Returning();
			AudioSource music = menu.BG.GetComponent<AudioSource>();
			Assert.True(music.isPlaying);
			GameRun.Tap("MainMenu", "OnOptionsPressed");
			GameRun.Send("MainMenu", "OnSoundsPressed");
			GameRun.Send("MainMenu", "OnMusicPressed");
			GameRun.Send("MainMenu", "OnNotificationPressed");
			Assert.Equal("Sounds / Off", menu.soundLabel.text);
			Assert.Equal("Music / Off", menu.musicLabel.text);
			Assert.Equal("Notification / Off", menu.notificationLabel.text);
			// One press each turns all three preferences off.
			Assert.False(PreferenceManager.getSoundStatus() || PreferenceManager.getMusicStatus() || PreferenceManager.getNotificationStatus());
			Assert.False(music.isPlaying);
			GameRun.Send("MainMenu", "OnMusicPressed");
			Assert.Equal("Music / On", menu.musicLabel.text);
			Assert.True(PreferenceManager.getMusicStatus() && music.isPlaying);

			// The pause screen's sound button flips the same preference.
			MenuPlayer.Back();
			// The first press opens the mission window and the second starts the mission. The 4 s
			// cover the level load.
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(4f);
			GameRun.Tap("MouseLook", "OnBeginPressed");
			GameRun.Send("HudScript", "onBackPause");
			// The pause label starts at Off because it follows the preference set in the menu, in
			// its own "Sound/Off" format.
			Assert.Equal("Sound/Off", GameRun.Text("SoundText"));
			GameRun.Send("HudScript", "OnSound");
			Assert.Equal("Sound/On", GameRun.Text("SoundText"));
			Assert.True(PreferenceManager.getSoundStatus());
			GameRun.Send("HudScript", "OnSound");
			Assert.False(PreferenceManager.getSoundStatus());
			GameRun.Tap("HudScript", "onPauseYes");
			GameRun.Wait(3f);
			Assert.Equal("Menu", Application.loadedLevelName);
			// Back in the menu, the label reflects the last change made on the pause screen.
			Assert.Equal("Sounds / Off", GameRun.Find<MainMenu>().soundLabel.text);
		}

		[Fact]
		public void OneOfEachPersistentManagerSurvivesSceneLoads()
		{
			MenuPlayer.Returning();
			// The instances are captured on the menu, then compared after a round trip through a
			// level.
			Component[] first = Managers();
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(4f);
			Assert.Equal("Level1", Application.loadedLevelName);
			// A scene's own copy is destroyed; the kept one stays.
			new GameObject("Duplicate").AddComponent<LevelInfoManager>();
			// The short wait lets the duplicate start up before the next scene load.
			GameRun.Wait(0.1f);
			Host.LoadScene("Menu");
			GameRun.Wait(1f);
			Component[] after = Managers();
			// The comparison is by index, so it depends on Managers keeping a fixed order.
			for (int i = 0; i < first.Length; i++)
			{
				Assert.Same(first[i], after[i]);
			}
			// The whole duplicate GameObject is gone, not just its component.
			Assert.Null(Host.Find("Duplicate"));
		}

		[Fact]
		public void AManagerReadBeforeItsOwnAwakeStaysTheOne()
		{
			// The reset clears any kept instance from earlier tests, which Instance would
			// otherwise return.
			Host.Reset();
			LevelInfoManager read = null;
			Host.RegisterScene("Splash", () =>
			{
				new GameObject("LevelInfoManager").AddComponent<LevelInfoManager>();
				// Another script of the scene reads it in an Awake that runs before the manager's.
				read = SingeltonBase<LevelInfoManager>.Instance;
			});
			Host.LoadScene("Splash");
			GameRun.Wait(0.1f);
			Assert.True(read != null);
			// The instance handed out before the manager's own Awake is the one that stays.
			Assert.Same(read, SingeltonBase<LevelInfoManager>.Instance);
		}

		/// <summary>
		/// The order is fixed, because callers compare two of these arrays position by position.
		/// </summary>
		static Component[] Managers()
		{
			return new Component[]
			{
				One<GAManager>(), One<LevelInfoManager>(), One<LeaderBoardManager>(), One<SmartDiscountManager>(), One<TapdaqManager>(),
				One<NORRELIATapdaqHandler>(), One<DLC_Status_Loader>(), One<SoundManager>(), One<EnvironmentLoadingManager>(), One<EnvironmentManager>()
			};
		}

		static T One<T>() where T : Component
		{
			T[] all = Object.FindObjectsOfType<T>();
			// A second live copy of any manager fails the test here.
			Assert.Single(all);
			return all[0];
		}
	}
}
