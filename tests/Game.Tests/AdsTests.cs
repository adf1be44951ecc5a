using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Rewarded videos, cross-promotion (Tapdaq), Upsight, and sign-in with achievements.
	/// </summary>
	public class AdsTests
	{
		// The log lines written while action runs.
		static string Log(Action action)
		{
			// Console output is global, so the previous writer is kept here and put back whatever
			// the action does.
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				action();
			}
			finally
			{
				// This runs in finally, so an action that throws still hands the console back.
				// Otherwise later tests would write into this StringWriter.
				Console.SetOut(console);
			}
			return log.ToString();
		}

		// Mission 1 (the tutorial) played to a win: the result screen is up.
		static void WinFirstMission()
		{
			WinMission("Level0", 1);
		}

		// Play pressed as often as it takes to start the level, then the level won: the result screen is up.
		static void WinMission(string level, int plays)
		{
			// Each Play tap is one step towards the level. The level then gets up to 10 one-second
			// waits to load before the assert fails.
			for (int i = 0; i < plays; i++)
				GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			for (int i = 0; i < 10 && Application.loadedLevelName != level; i++)
				GameRun.Wait(1f);
			Assert.Equal(level, Application.loadedLevelName);
			GameRun.Tap("MouseLook", "OnBeginPressed");
			// What the enemy handler does when the last enemy falls.
			Host.Send(GameRun.Find<HudScript>().gameObject, "lvlComplete");
			GameRun.Wait(4f);
			Assert.True(GameRun.Find<LevelWinFail>() != null);
		}

		static void AdsOff()
		{
			// This invokes the non-public static Reset on Advertisement. The test below relies on
			// no video being ready afterwards.
			typeof(UnityEngine.Advertisements.Advertisement).GetMethod("Reset", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
		}

		[Fact]
		public void MenuVideoAddsGemsAndLevelEndVideoAddsMissionCash()
		{
			GameRun.Boot();
			GameRun.Wait(3f);
			// After boot the player has 24 coins and 1200 cash. Later asserts build on these
			// numbers.
			Assert.Equal(24, Constants.getPlayerCoins());

			GameRun.Tap("FreeGemsButton", "OnShowRewardedAdPressed");
			// The reward is read from the controller, so the assert follows whatever gem amount is
			// set there.
			int gems = GameRun.Find<RewardedVideoController>().GemToGive;
			Assert.Equal(24 + gems, Constants.getPlayerCoins());
			Assert.Equal((24 + gems).ToString(), GameRun.Text("coinCurrency"));
			Assert.Equal(1200, Constants.getPlayerCash());

			WinFirstMission();
			int cash = Constants.getPlayerCash();
			int coins = Constants.getPlayerCoins();
			int missionCash = int.Parse(GameRun.Text("TotalReward"));
			// Doubling pays the mission's total reward once more. It adds that amount to cash and
			// leaves coins as they were.
			Assert.Equal(missionCash, GameRun.Find<RewardedVideoController>().DoubleGold);
			GameRun.Tap("DoubleCashButton", "OnShowRewardedAdPressed1");
			Assert.Equal(cash + missionCash, Constants.getPlayerCash());
			Assert.Equal(coins, Constants.getPlayerCoins());
		}

		[Fact]
		public void NoVideoReadyPaysNothingAndHidesTheButtonUntilOneLoads()
		{
			GameRun.Boot();
			AdsOff();
			GameRun.Wait(1f);
			RewardedVideoUIController button = Host.Find("FreeGemsButton").GetComponent<RewardedVideoUIController>();
			Assert.False(button.ShowAdButtonText.gameObject.activeInHierarchy);

			// The event count is taken before the press, and Skip(events) below checks only what
			// this press logged.
			int events = GameAnalyticsSDK.GameAnalytics.Events.Count;
			button.OnShowRewardedAdPressed();
			GameRun.Wait(1f);
			Assert.Equal(24, Constants.getPlayerCoins());
			Assert.Contains("Design:RewardedVideo:MainMenu:AdNotAvailable", GameAnalyticsSDK.GameAnalytics.Events.Skip(events));

			// A video that loads later shows the button again.
			UnityEngine.Advertisements.Advertisement.Initialize("rewardedVideo", false);
			// One frame after a video loads is enough for the button text to come back.
			GameRun.Wait(GameRun.Frame);
			Assert.True(button.ShowAdButtonText.gameObject.activeInHierarchy);
		}

		[Fact]
		public void MainMenuCrossPromotionShowsAndReportsClicksAndUpsightAppOpens()
		{
			GameRun.Boot();
			NORRELIATapdaqHandler tapdaq = SingeltonBase<NORRELIATapdaqHandler>.Instance;
			Assert.True(tapdaq.mainMenuCPObject.activeSelf);
			Assert.NotNull(tapdaq.mainMenuImage.sprite);

			// The log covers only this tap, so earlier output cannot match.
			string log = Log(() => GameRun.Tap("NORRELIATapdaqHandler", "ClickMainMenuAd"));
			Assert.Contains("Tapdaq: cross promotion clicked CPOverAll", log);
			Assert.False(tapdaq.mainMenuCPObject.activeSelf);
			// Closed, it stays closed when another ad comes in.
			GameRun.Wait(4f);
			Assert.False(tapdaq.mainMenuCPObject.activeSelf);

			log = Log(() =>
			{
				Host.SendApplicationPause(true);
				Host.SendApplicationPause(false);
			});
			// A pause and resume pair yields exactly one app-open line, not zero and not two.
			Assert.Single(log.Split('\n'), line => line.Trim() == "Upsight: app open");
		}

		[Fact]
		public void LevelEndCrossPromotionFollowsTheLevelLists()
		{
			GameRun.Boot();
			NORRELIATapdaqHandler tapdaq = SingeltonBase<NORRELIATapdaqHandler>.Instance;
			// With no video loaded, the level end shows the cross-promotion instead of a video.
			TapdaqManager.IsVideoAdLoaded = false;
			WinFirstMission();
			Assert.True(tapdaq.levelEndCPObject.activeSelf);
			Assert.NotNull(tapdaq.levelEndImage.sprite);
			string log = Log(() => Host.Send(tapdaq.gameObject, "CloseAd", tapdaq.levelEndCPObject));
			Assert.Contains("Tapdaq: cross promotion closed CPOverAll", log);
			Assert.False(tapdaq.levelEndCPObject.activeSelf);

			// Missions 3, 9, ... get the category ad, 6, 12, ... the overall one, others none.
			log = Log(() =>
			{
				// Mission 9 gives the category ad, 12 the overall ad and 4 none. So only two
				// clicks are logged, and they must come in this order.
				tapdaq.RequestLevelEndAd(9);
				tapdaq.ClickLevelEndAd();
				tapdaq.RequestLevelEndAd(12);
				tapdaq.ClickLevelEndAd();
				tapdaq.RequestLevelEndAd(4);
				tapdaq.ClickLevelEndAd();
			});
			Assert.Equal(new[] { "Tapdaq: cross promotion clicked CPCategory", "Tapdaq: cross promotion clicked CPOverAll" },
				log.Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("Tapdaq: cross")));

			// A loaded video takes the place of the cross-promotion.
			TapdaqManager.IsVideoAdLoaded = true;
			// With a video loaded the panel stays hidden. Without one it is shown.
			tapdaq.ShowCrossPromotionOnNoInventory(1);
			Assert.False(tapdaq.levelEndCPObject.activeSelf);
			TapdaqManager.IsVideoAdLoaded = false;
			tapdaq.ShowCrossPromotionOnNoInventory(4);
			Assert.True(tapdaq.levelEndCPObject.activeSelf);
		}

		[Fact]
		public void TapdaqDemoScreenCallsWork()
		{
			GameRun.Boot();
			TapdaqDemoGUI demo = new GameObject("TapdaqDemo").AddComponent<TapdaqDemoGUI>();
			demo.categoryImg = new GameObject("CategoryImage").AddComponent<Image>();
			demo.rewardtxt = new GameObject("RewardText").AddComponent<Text>();
			// One frame passes so the new component has started before the demo calls are made.
			GameRun.Wait(GameRun.Frame);

			string log = Log(() =>
			{
				demo.Init();
				GameRun.Wait(1f);
				demo.RequestCategory();
				GameRun.Wait(1f);
				demo.ShowCategory();
				demo.ClickOverAll();
				demo.isRewardedAdready();
			});
			Assert.Contains("Demo: Ad Is Available. [Type: CPCategory, Size: Large", log);
			Assert.NotNull(demo.categoryImg.sprite);
			Assert.Contains("Tapdaq: cross promotion clicked CPOverAll", log);
			Assert.Contains("Demo: isRewardedAdReadyFalse", log);
			demo.RewardUser(new Tapdaq.TDVideoReward());
			// A default TDVideoReward shows as "Reward:==0".
			Assert.Equal("Reward:==0", demo.rewardtxt.text);
		}

		static long[] Scores(string board)
		{
			// scores is filled only inside the callback. If LoadScores answered later, scores
			// would still be null and Select would throw.
			IScore[] scores = null;
			Social.LoadScores(board, list => scores = list);
			return scores.Select(score => score.value).ToArray();
		}

		[Fact]
		public void SignInShowsAchievementsAndReportsMissionResultsWhileSignedIn()
		{
			GameRun.Boot();
			MainMenu menu = GameRun.Find<MainMenu>();
			Assert.True(menu.SigIn_Btn.activeSelf);
			GameRun.Tap("MainMenu", "OnLoginPressed");
			Assert.True(Social.localUser.authenticated);
			Assert.True(PreferenceManager.HasLogIn);
			Assert.False(menu.SigIn_Btn.activeSelf);
			Assert.Contains("Social: achievements UI", Log(() => GameRun.Tap("MainMenu", "OnAchievementsPressed")));

			WinFirstMission();
			Assert.Equal(new long[] { PreferenceManager.getHuntsNumber() }, Scores("LEADERBOARD_ID_HUNTS"));
			Assert.Equal(new long[] { PreferenceManager.getXP() }, Scores("LEADERBOARD_ID_XP"));
			// The LBScore preference is what goes to the score board, and the next line requires
			// it to be above zero.
			Assert.Equal(new long[] { PlayerPrefs.GetInt("LBScore", 0) }, Scores("LEADERBOARD_ID_SCORE"));
			Assert.True(PlayerPrefs.GetInt("LBScore", 0) > 0);

			// Winning mission 2 unlocks its achievement.
			GameRun.Tap("LevelWinFail", "OnMainMenu");
			GameRun.Wait(2f);
			// Level1 is mission 2. Back in the menu, Play takes two taps to start it.
			WinMission("Level1", 2);
			IAchievement[] achievements = null;
			Social.LoadAchievements(list => achievements = list);
			Assert.Contains(achievements, a => a.id == "ACHIEVEMENT_ID_LEVEL_2" && a.percentCompleted == 100.0);
		}

		[Fact]
		public void NotSignedInReportsNothingAndAchievementsSignInFirst()
		{
			GameRun.Boot();
			WinFirstMission();
			Assert.Empty(Scores("LEADERBOARD_ID_HUNTS"));
			Assert.Empty(Scores("LEADERBOARD_ID_SCORE"));
			// An unlock while signed out leaves the achievement list empty.
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_2");
			IAchievement[] achievements = null;
			Social.LoadAchievements(list => achievements = list);
			Assert.Empty(achievements);

			GameRun.Tap("LevelWinFail", "OnMainMenu");
			GameRun.Wait(2f);
			// Opening achievements while signed out signs in first.
			Assert.Contains("Social: achievements UI", Log(() => GameRun.Tap("MainMenu", "OnAchievementsPressed")));
			Assert.True(Social.localUser.authenticated);
		}
	}
}
