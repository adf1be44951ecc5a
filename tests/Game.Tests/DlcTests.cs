/*
 * Drives the mission window's DLC episode as a player would, through GameRun taps and frame waits,
 * then checks the window's fields, the Constants flags, the engine's objects and the analytics
 * event list. Each test opens with OpenEpisode, which boots a new game with reset statics and
 * lands on the episode screen. Download polls the download until the start button appears and
 * gathers the percentages it showed. Since returns the analytics events raised after a count taken
 * earlier, so the count must be read before the taps whose events are checked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The DLC episode on the mission window: the purchase or the rewarded-video unlock, the
	/// episode download with its percentage, the craft environment, and the later levels that
	/// download on demand.
	/// </summary>
	public class DlcTests
	{
		// A player past the tutorial, on the mission window's DLC episode screen.
		static LevelWindowManager OpenEpisode()
		{
			GameRun.Boot();
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			// The Play tap must come first: Send asserts its target is active, and
			// LevelWindowManager is reached only once the mission window is open.
			GameRun.Tap("LevelWindowManager", "OnGoToCraft_Missions");
			LevelWindowManager window = GameRun.Find<LevelWindowManager>();
			Assert.True(MenuPlayer.Shown(window.DLC_craft_MissionsScreen));
			return window;
		}

		// Runs the episode download to its end, reading the percentage once a second.
		static List<int> Download(LevelWindowManager window)
		{
			List<int> shown = new List<int>();
			// At most 15 one-second waits, ending early once StartButton is active. If the bar
			// never shows, the list comes back empty.
			for (int i = 0; i < 15 && !window.StartButton.activeSelf; i++)
			{
				GameRun.Wait(1f);
				// Only the text before the first space is read, and it must parse as an integer or
				// the test fails. A reading is taken only while the bar is visible.
				if (window.DownloadingBar.activeSelf)
					shown.Add(int.Parse(window.progressBar.text.Split(' ')[0]));
			}
			return shown;
		}

		[Fact]
		public void UnpaidEpisodeUnlocksWithVideosThenDownloadsAndShowsCraftEnvironment()
		{
			LevelWindowManager window = OpenEpisode();
			// Before any purchase, the download button shows the price.
			Assert.Equal("0.99$", window.DownloadingText.text);

			GameRun.Tap("LevelWindowManager", "onDownloadMissionsClicked");
			Assert.False(Constants.SeasonBought);
			Assert.True(MenuPlayer.Shown(window.RewardedVideoDialog));
			Assert.True(window.RewardedButton.activeSelf);
			GameRun.Wait(2f);
			// The first video only becomes Ready after frames have run, hence the two-second wait.
			Assert.Equal(RewardedVideoStateController.VideoState.Ready, window.States[0].videoStat);

			// Each tap must raise the watched count to that video's number and mark its state. For
			// example, the third tap gives "3" and States[2] Watched.
			for (int video = 1; video <= Constants.TotalRewardedVideoCount; video++)
			{
				GameRun.Tap("LevelWindowManager", "CallRewardedVideo");
				GameRun.Wait(2f);
				Assert.Equal(video.ToString(), window.VideosWatched.text);
				Assert.Equal(RewardedVideoStateController.VideoState.Watched, window.States[video - 1].videoStat);
			}
			Assert.True(window.ShowRewardedVideoButton.UnLockedButton.activeSelf);

			GameRun.Tap("LevelWindowManager", "RewardedVideoDownloadButton");
			Assert.True(Constants.SeasonBought);
			Assert.False(MenuPlayer.Shown(window.RewardedVideoDialog));
			List<int> shown = Download(window);
			// There must be at least two readings, the first above 0 and the last exactly 100. The
			// checks below then require them never to fall and to rise overall. The message lists
			// every reading.
			Assert.True(shown.Count >= 2 && shown[0] > 0 && shown[shown.Count - 1] == 100, string.Join(",", shown));
			for (int i = 1; i < shown.Count; i++)
				Assert.True(shown[i] >= shown[i - 1], "percentage fell: " + string.Join(",", shown));
			Assert.True(shown[shown.Count - 1] > shown[0]);

			GameRun.Wait(1f);
			Assert.True(window.StartButton.activeSelf);
			Assert.False(window.DownloadingBar.activeSelf);
			Assert.Equal("Download", window.DownloadingText.text);
			Assert.NotNull(Host.Find("env_craft(Clone)"));
			Assert.False(Host.Find("USM_Env").activeSelf);

			// DLC level 1 plays its own data, in the craft environment placed on the menu.
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(3f);
			Assert.Equal("DLC_Level", Application.loadedLevelName);
			Assert.Equal("Craft site 1", Constants.MissionTitle);
			Assert.Equal(300, Constants.CashReward);
			Assert.True(Host.Find("env_craft(Clone)").activeInHierarchy);
			Assert.False(Host.Find("USM_Env").activeSelf);
		}

		[Fact]
		public void VideoUnavailableCountsNothing()
		{
			LevelWindowManager window = OpenEpisode();
			// No ad service: nothing is ever ready.
			typeof(UnityEngine.Advertisements.Advertisement).GetMethod("Reset", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
			GameRun.Tap("LevelWindowManager", "onDownloadMissionsClicked");
			GameRun.Wait(2f);
			Assert.Equal(RewardedVideoStateController.VideoState.Pending, window.States[0].videoStat);
			Assert.True(window.States[0].NoVideoAvailAble.activeSelf);

			// Taken before the taps, so Since sees only their events.
			int events = GameAnalyticsSDK.GameAnalytics.Events.Count;
			GameRun.Tap("LevelWindowManager", "CallRewardedVideo");
			GameRun.Tap("LevelWindowManager", "RewardedVideoDownloadButton");
			Assert.Equal(0, PreferenceManager.getRewardedVideoCount());
			Assert.False(Constants.SeasonBought);
			Assert.Contains("Design:MainMenu:Region2:RewardedVideoScreen:RewardedVideo1:NotAvailable", Since(events));
		}

		[Fact]
		public void PaidEpisodeDownloadsAndLaterLevelsComeOnDemand()
		{
			LevelWindowManager window = OpenEpisode();
			// With this set, the download tap itself marks the season bought and no rewarded-video
			// button appears.
			GoogleIAB.CompletePurchases = true;
			GameRun.Tap("LevelWindowManager", "onDownloadMissionsClicked");
			Assert.True(Constants.SeasonBought);
			Assert.False(window.RewardedButton.activeSelf);
			Download(window);
			GameRun.Wait(1f);
			Assert.True(window.StartButton.activeSelf);

			// With DLC levels 1-3 won, the player steps on to level 4, whose bundle is not there yet.
			PlayerPrefs.SetInt("UnlockedDLCLevel", 4);
			for (int i = 0; i < 3; i++)
				GameRun.Tap("LevelWindowManager", "OnNextMission");
			Assert.Equal("4/11", window.DLCTitle.text);
			Assert.False(window.DLCNextButton.enabled);
			Assert.True(window.DownloadOnDemand.activeSelf);
			Assert.False(window.StartButton.activeSelf);

			GameRun.Send("LevelWindowManager", "DownloadAssetOnDemand");
			Assert.True(window.onDemandDownloading.activeSelf);
			GameRun.Wait(2f);
			Assert.False(window.onDemandDownloading.activeSelf);
			Assert.False(window.DownloadOnDemand.activeSelf);
			Assert.True(window.StartButton.activeSelf);
			Assert.True(GameRun.Find<BundleLoaderManager>().isAssetInCache("level3_craft"));

			// A regular mission then plays in the regular environment alone.
			GameRun.Tap("LevelWindowManager", "OnGoToUSM_Missions_UI");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(3f);
			Assert.Equal("Level0", Application.loadedLevelName);
			Assert.True(Host.Find("USM_Env").activeSelf);
			Assert.DoesNotContain(Host.AllObjects(), go => go.name == "env_craft(Clone)" && go.activeSelf);
		}

		[Fact]
		public void SteppingOffAndBackDuringTheDownloadLeavesItWhole()
		{
			LevelWindowManager window = OpenEpisode();
			GoogleIAB.CompletePurchases = true;
			GameRun.Send("LevelWindowManager", "onDownloadMissionsClicked");
			BundleLoaderManager bundles = GameRun.Find<BundleLoaderManager>();
			// Steps a sixtieth of a second at a time, with no time limit, so that the screen
			// switch lands on the frame the craft environment bundle reaches the cache.
			while (!bundles.isAssetInCache(mAssetbundleNames.GetAssetBundleNameS(mAssetbundleNames.AssetBundleName.Env_Craft)))
				Host.Step(1f / 60f);
			// The player steps off the episode screen and back just as the first bundle lands.
			GameRun.Send("LevelWindowManager", "OnGoToUSM_Missions_UI");
			GameRun.Send("LevelWindowManager", "OnGoToCraft_Missions");
			int events = GameAnalyticsSDK.GameAnalytics.Events.Count;
			Download(window);
			GameRun.Wait(1f);

			// Every bundle came, and the end of the download was handled once.
			Assert.True(SingeltonBase<DLC_Status_Loader>.Instance.isAllAssetsLoaded());
			Assert.True(window.StartButton.activeSelf);
			// Assert.Single fails if the display event came zero times or twice after the count.
			Assert.Single(Since(events), e => e.EndsWith("Region2Display"));
		}

		/// <summary>
		/// Returns every event from index count onward. A count equal to the list's length gives an
		/// empty list.
		/// </summary>
		static List<string> Since(int count)
		{
			List<string> events = new List<string>();
			for (int i = count; i < GameAnalyticsSDK.GameAnalytics.Events.Count; i++)
				events.Add(GameAnalyticsSDK.GameAnalytics.Events[i]);
			return events;
		}
	}
}
