using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
	public class MissionTests
	{
		[Fact]
		public void MissionWindowShowsTheLevelAndBrowsesTheUnlockedRangeAndTabs()
		{
			// Mission 2 is the highest unlocked mission, so Next starts out disabled.
			MainMenu menu = MenuPlayer.Returning(unlocked: 2);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			LevelWindowManager window = GameRun.Find<LevelWindowManager>();
			Assert.Equal(MainMenu.View.LEVELSMAIN, menu.currentView);
			Assert.True(MenuPlayer.Shown(window.MissionsPanel));
			Assert.Equal("2/30", GameRun.Text("MissionTitle"));
			Assert.Equal("Enemy soldiers", GameRun.Text("MissionTarget"));
			Assert.Equal("Sector 2 is held by 2\nsoldiers. Clear it from\nyour position.", GameRun.Text("MissionDescription"));
			Assert.Equal(new[] { "1", "250", "2" }, new[] { GameRun.Text("EnergyValue"), GameRun.Text("GoldValue"), GameRun.Text("XPValue") });
			// Next stops at the highest unlocked mission, Previous at the first.
			Assert.False(window.NextButton.enabled);
			GameRun.Send("LevelWindowManager", "OnPreviousMission");
			Assert.Equal("1/30", GameRun.Text("MissionTitle"));
			Assert.False(window.PrevButton.enabled);
			Assert.True(window.NextButton.enabled);
			GameRun.Send("LevelWindowManager", "OnNextMission");
			Assert.Equal("2/30", GameRun.Text("MissionTitle"));

			// Boss and Endless stay locked below their thresholds.
			Assert.True(window.BossLockedButton.activeSelf && window.EndlessLockedButton.activeSelf);
			// A tap on the locked boss tab shows its overlay and hides Start. The overlay text
			// gives the total number of missions played that is needed, 9 for the boss tab.
			GameRun.Tap("LevelWindowManager", "showBossUnlockRequirementMsg");
			Assert.Equal("Play 9 Missions to unlock", window.bossOverlayText.text);
			Assert.True(window.bossOverlay.activeSelf);
			Assert.False(window.StartButton.activeSelf);
			// The Endless panel takes the place of the missions panel.
			GameRun.Tap("LevelWindowManager", "showEndlessUnlockRequirementMsg");
			Assert.Equal("Play 19 Missions to unlock", window.EndlessOverlayText.text);
			Assert.True(MenuPlayer.Shown(window.EndlessPanelTween));
			Assert.False(MenuPlayer.Shown(window.MissionsPanel));

			GameRun.Tap("LevelWindowManager", "onSpecialOffersClicked");
			Assert.True(MenuPlayer.Shown(window.SpecialOfferPanel));
			Assert.Equal(LevelInfoManager.LevelType.SpecialOffer, SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType);

			// The craft episode keeps its own count, 11 missions.
			GameRun.Tap("LevelWindowManager", "OnGoToCraft_Missions");
			Assert.True(MenuPlayer.Shown(window.DLC_craft_MissionsScreen));
			Assert.Equal("1/11", GameRun.Text("DLCTitle"));
			Assert.Equal("Craft site 1", GameRun.Text("DLCTarget"));
			GameRun.Tap("LevelWindowManager", "OnGoToUSM_Missions_UI");
			// Going back to the main missions clears both lock overlays and sets the level type
			// back to Missions.
			Assert.True(MenuPlayer.Shown(window.USM_MissionsScreen) && MenuPlayer.Shown(window.MissionsPanel));
			Assert.False(window.bossOverlay.activeSelf || window.EndlessOverlay.activeSelf);
			Assert.Equal(LevelInfoManager.LevelType.Missions, SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType);
		}

		[Fact]
		public void BossTabOpensAtItsThresholdAndFillBarsFollowProgress()
		{
			// Unlocked 10 means 9 missions played, which is the boss threshold.
			MenuPlayer.Returning(unlocked: 10);
			LevelInfoManager info = SingeltonBase<LevelInfoManager>.Instance;
			LevelWindowManager window = GameRun.Find<LevelWindowManager>();
			Assert.Equal(1, info.UnlockBossFirstTime);
			Assert.Equal(1, info.NumOfBossesUnlocked);
			// The missions bar fills as played over 30: 9 / 30 = 0.3.
			Assert.Equal(0.3f, window.MissionsFillBar.transform.localScale.x, 3);
			Assert.Equal(0f, window.BossFillBar.transform.localScale.x);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			Assert.True(!window.BossLockedButton.activeSelf && window.DisabledButtons[1].activeSelf);
			GameRun.Tap("LevelWindowManager", "showBossUnlockRequirementMsg");
			Assert.Equal(LevelInfoManager.LevelType.Boss, info.SelectedLevelType);
			Assert.Equal("1/5", GameRun.Text("MissionTitle"));
			Assert.Equal("Boss 1: The Warlord", GameRun.Text("MissionTarget"));
			Assert.Equal(new[] { "2", "2000", "10" }, new[] { GameRun.Text("EnergyValue"), GameRun.Text("GoldValue"), GameRun.Text("XPValue") });
			Assert.True(window.StartButton.activeSelf);
			Assert.False(window.bossOverlay.activeSelf);
			Assert.True(window._3DModelsCameras[0].activeSelf);
			// Only the first boss is open, so Next is disabled.
			Assert.False(window.NextButton.enabled);

			// Five missions on, the next boss level opens; three bosses done fill 3/5 of the bar.
			// At 20 the Endless tab opens too.
			info.UnlockedSniperLevel = 20;
			info.BossLevelsCompleted = 3;
			// The menu is reloaded so the bars are recomputed from the new progress.
			Host.LoadScene("Menu");
			GameRun.Wait(1f);
			window = GameRun.Find<LevelWindowManager>();
			Assert.Equal(2, info.UnlockedBossLevel);
			// 19 played: 19 / 30 ≈ 0.633. The boss bar is 3 / 5 = 0.6.
			Assert.Equal(19f / 30f, window.MissionsFillBar.transform.localScale.x, 3);
			Assert.Equal(0.6f, window.BossFillBar.transform.localScale.x, 3);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("LevelWindowManager", "showEndlessUnlockRequirementMsg");
			Assert.Equal(LevelInfoManager.LevelType.Endless, info.SelectedLevelType);
			Assert.False(window.EndlessOverlay.activeSelf);
			Assert.True(window.StartButton.activeSelf && MenuPlayer.Shown(window.EndlessPanelTween));
		}

		[Fact]
		public void EpisodeButtonsShowMasteryOrLockFromXpAndTheChosenMissionIsPlayed()
		{
			MainMenu menu = MenuPlayer.Returning(unlocked: 2, xp: 4);
			Assert.Equal("66% Mastered", Mastery("1"));
			Assert.Equal("22% Mastered", Mastery("3"));
			Transform four = Host.Find("4").transform;
			Assert.False(four.FindChild("CurrentState").gameObject.activeSelf);
			Assert.Equal("Master Mission 3\n     To Unlock", four.FindChild("LockedState").FindChild("UnlockConditionText").GetComponent<TextMesh>().text);
			Assert.Equal("Mission 4", four.FindChild("MissionNumber").GetComponent<TextMesh>().text);

			// Episode 2's third mission is played with episode 2's data.
			GameRun.Tap("MainMenu", "OnSerialHuntPressed2");
			// LevelsSerial is indexed from 0, so entry 1 is episode 2.
			Transform episode = menu.LevelsSerial[1].transform;
			Assert.True(MenuPlayer.Shown(menu.LevelsSerial[1]));
			// Mission buttons are named by number on more than one screen, so the one under
			// episode 2 is reached through its parent.
			Host.Send(episode.FindChild("MissionButtons").FindChild("3").gameObject, "OnSerialHuntPressed");
			GameRun.Wait(1f);
			Assert.Equal("Eliminate 5 hostiles.", episode.FindChild("message").GetComponent<TextMesh>().text);
			Assert.Equal("420", episode.FindChild("reward").GetComponent<TextMesh>().text);
			Assert.Equal(3, Constants.Selected_Level);
			GameRun.Send("MainMenu", "OnPlayButtonPressedNew");
			GameRun.Wait(5f);
			// Episode 2's mission is played in episode 2's scene with that episode's title and
			// enemies.
			Assert.Equal("Level2", Application.loadedLevelName);
			Assert.Equal("Harbour 3", Constants.MissionTitle);
			Assert.Equal(5, Methods.calculateSum(LMC.currentLevelData.enemyCount));
		}

		static string Mastery(string button)
		{
			return Host.Find(button).transform.FindChild("CurrentState").FindChild("MasteryPercecntage").GetComponent<TextMesh>().text;
		}

		[Fact]
		public void StartSpendsEnergyAfterTheServerAndLoadsTheLevelWithItsData()
		{
			MenuPlayer.Returning(unlocked: 7);
			// An episode screen opened and left first does not change the mission window's episode.
			GameRun.Tap("MainMenu", "OnSerialHuntPressed2");
			// Two backs go from the episode screen to the mission screen and then to START.
			MenuPlayer.Back();
			MenuPlayer.Back();
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			// Energy drops from 3 to 2 at once, but the scene changes only after the wait.
			Assert.Equal(2f, EnergyManager.EnergyValue);
			Assert.Equal("Menu", Application.loadedLevelName);
			GameRun.Wait(3f);
			// Here mission 7 loads Level6, in the same way that mission 2 loads Level1.
			Assert.Equal("Level6", Application.loadedLevelName);
			Assert.Equal(7, Constants.Selected_Level);
			Assert.Equal(5, Methods.calculateSum(LMC.currentLevelData.enemyCount));
			Assert.Equal(new[] { "Mission 7", "Mission 7 complete.", "Eliminate 5 hostiles." }, new[] { Constants.MissionTitle, Constants.WinMessage, Constants.Level_Message });
			Assert.Equal(500, Constants.CashReward);
			Assert.Equal("Mission 7", GameRun.Text("missionTitle"));
		}

		[Fact]
		public void StartWithoutEnergyOpensTheEnergyPopupAndAnUnreachableServerTheRetryableErrorScreen()
		{
			MainMenu menu = MenuPlayer.Returning(unlocked: 2);
			PreferenceManager.setEnergyValue(0f);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			// With no energy, the popup opens and no level loads.
			Assert.True(MenuPlayer.Shown(menu.Energy));
			GameRun.Wait(3f);
			Assert.Equal("Menu", Application.loadedLevelName);

			MenuPlayer.Back();
			EnergyManager.FillEnergy();
			GameServer.Reachable = false;
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			Assert.True(menu.errorScreen.gameObject.activeSelf);
			Assert.Equal("server unreachable", menu.errorScreen.messageText.text);
			// A failed server call spends no energy.
			Assert.Equal(3f, EnergyManager.EnergyValue);
			// Retrying while still unreachable shows the error again.
			GameRun.Tap("ErrorScreen", "OnRetryPressed");
			Assert.True(menu.errorScreen.gameObject.activeSelf);
			GameRun.Wait(3f);
			Assert.Equal("Menu", Application.loadedLevelName);

			GameServer.Reachable = true;
			GameRun.Tap("ErrorScreen", "OnRetryPressed");
			Assert.False(menu.errorScreen.gameObject.activeSelf);
			// A successful retry spends the one energy and goes on to load the level.
			Assert.Equal(2f, EnergyManager.EnergyValue);
			GameRun.Wait(3f);
			Assert.Equal("Level1", Application.loadedLevelName);
		}
	}
}
