using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The level-end screen (LevelWinFail): rewards, progress, server sync and its buttons.
	/// </summary>
	public class LevelEndTests
	{
		// The result panel slid in: the server has answered.
		static bool ResultShown()
		{
			LevelWinFail end = Mission.End();
			// The result panel counts as shown once it sits within 0.01 of positions[0].
			return Vector3.Distance(end.MainScreen.transform.localPosition, end.MainScreen.positions[0]) < 0.01f;
		}

		[Fact]
		public void Win_ShowsCashAndHeadshots_MovesProgress_CreditsRewards_NextGoesToMenu()
		{
			// Mission 4 pays 350 cash; three soldiers of three head shots each.
			Mission.Start(4);
			// Each soldier gets up to 30 s to appear.
			for (int k = 0; k < 3; k++)
				Mission.Kill(Mission.WaitFor(1, 30f)[0]);
			GameRun.Wait(14f);

			Assert.True(ResultShown());
			Assert.True(Mission.End().WinTitle.activeSelf);
			Assert.Equal("350", GameRun.Text("CashReward"));
			Assert.Equal("90", GameRun.Text("HeadShots"));
			// 350 cash plus 90 for nine head shots, at 10 each, gives 440.
			Assert.Equal("440", GameRun.Text("TotalReward"));
			Assert.Equal(1200 + 440, Constants.getPlayerCash());
			Assert.Equal(24 + 1, Constants.getPlayerCoins());
			Assert.Equal(3, Constants.CachedServerData_GangBO.experiencePoints);
			// Winning mission 4 unlocks level 5.
			Assert.Equal(5, SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel);
			Assert.True(PreferenceManager.GetHasFinishedLevel(4));

			GameRun.Tap("LevelWinFail", "OnNext");
			GameRun.Wait(2f);
			Assert.Equal("Menu", Application.loadedLevelName);
		}

		[Fact]
		public void BossWin_PaysFourfold_CountsTheBossOnce_LeavesMissionsAsTheyAre()
		{
			MenuPlayer.Returning(10);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("LevelWindowManager", "showBossUnlockRequirementMsg");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(4f);
			Assert.Equal("Boss1", Application.loadedLevelName);
			// The boss level's own data, not the selected mission's.
			Assert.Equal("Boss 1: The Warlord", GameRun.Text("Target"));
			LevelInfoManager info = SingeltonBase<LevelInfoManager>.Instance;
			// The boss is played twice. The replay must count it only once and must not move the
			// unlocked level.
			for (int round = 1; round <= 2; round++)
			{
				GameRun.Tap("MouseLook", "OnBeginPressed");
				Mission.Kill(Mission.WaitFor(1, 30f)[0]);
				GameRun.Find<HudScript>().lvlComplete();
				GameRun.Wait(14f);
				Assert.True(ResultShown());
				// Four times the boss's cash: the gold the mission window showed.
				Assert.Equal("2000", GameRun.Text("CashReward"));
				Assert.Equal(1, info.BossLevelsCompleted);
				Assert.Equal(10, info.UnlockedSniperLevel);
				if (round == 1)
				{
					// A boss costs 2 of the 3 energy: refilled, Retry plays it again.
					EnergyManager.FillEnergy();
					MouseLook played = Mission.Look();
					GameRun.Tap("LevelWinFail", "OnRetry");
					GameRun.Wait(4f);
					Assert.Equal("Boss1", Application.loadedLevelName);
					// A new MouseLook shows the level was really reloaded.
					Assert.NotSame(played, Mission.Look());
				}
			}
		}

		[Fact]
		public void FirstMissionWon_StoresNextLevel_NextLoadsMission2()
		{
			Mission.WinFirst();
			Assert.True(ResultShown());
			// Mission 1 pays 200 in total.
			Assert.Equal("200", GameRun.Text("TotalReward"));
			Assert.Equal(2, PreferenceManager.getLevelNumber());
			Assert.Equal(2, SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel);

			GameRun.Tap("LevelWinFail", "OnNext");
			GameRun.Wait(2f);
			Assert.Equal("Level1", Application.loadedLevelName);
			Assert.Equal(2, Constants.Selected_Level);
			Assert.Equal("Mission 2", LMC.currentLevelData.MissionTitle);
		}

		[Fact]
		public void Loss_ShowsFailTextsAndNoCash_RetrySpendsEnergyOnAnswer_ReloadsLevel()
		{
			Mission.Start(4);
			PlayerScript player = GameRun.Find<PlayerScript>();
			// The player gets up to 200 s to die.
			for (int i = 0; i < 200 && !player.isPlayerDead(); i++)
				GameRun.Wait(1f);
			GameRun.Wait(6f);

			Assert.True(ResultShown());
			HudScript hud = GameRun.Find<HudScript>();
			Assert.True(Mission.End().LoseTitle.activeSelf && hud.FailMsg.gameObject.activeSelf);
			Assert.False(hud.WinMsg.gameObject.activeSelf);
			Assert.Equal("0", GameRun.Text("CashReward"));
			Assert.Equal("0", GameRun.Text("TotalReward"));
			Assert.Equal(1200, Constants.getPlayerCash());
			Assert.Equal(1, SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel);

			float energy = EnergyManager.EnergyValue;
			GameRun.Send("LevelWinFail", "OnRetry");
			GameRun.Wait(0.5f);
			// Energy is charged only after the answer arrives: it is unchanged at 0.5 s and down
			// by 1 by 1.5 s.
			Assert.Equal(energy, EnergyManager.EnergyValue);
			GameRun.Wait(1f);
			Assert.Equal(energy - 1f, EnergyManager.EnergyValue, 2);
			GameRun.Wait(2f);
			// Level3 is mission 4, loaded again.
			Assert.Equal("Level3", Application.loadedLevelName);
			Assert.Null(GameRun.Find<LevelWinFail>());
		}

		[Fact]
		public void ServerUnreachable_ShowsErrorScreen_RetryRepeatsSync_MenuGoesToMissions()
		{
			Mission.WinFirst(() => GameServer.Reachable = false);
			ErrorScreenHandler errors = GameRun.Find<ErrorScreenHandler>();
			Assert.NotNull(errors);
			Assert.False(ResultShown());
			// With the server unreachable, no cash is credited.
			Assert.Equal(1200, Constants.getPlayerCash());

			GameServer.Reachable = true;
			GameRun.Tap("ErrorScreen", "OnRetryPressed");
			GameRun.Wait(1f);
			Assert.False(errors.gameObject.activeSelf);
			Assert.True(ResultShown());
			// The retry syncs, which credits the 200 and sets the board score.
			Assert.Equal(1200 + 200, Constants.getPlayerCash());
			Assert.Equal(200, ServerPreference.GetLBScore());

			GameRun.Tap("LevelWinFail", "OnMainMenu");
			GameRun.Wait(2f);
			Assert.Equal("Menu", Application.loadedLevelName);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			// Mission 1 is won, so the menu shows mission 2.
			Assert.Equal("2/30", GameRun.Text("MissionTitle"));
		}
	}
}
