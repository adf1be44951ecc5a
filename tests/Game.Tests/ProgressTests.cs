using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
	public class ProgressTests
	{
		[Fact]
		public void RefillsCostTenCoinsAfterTheServerAnswersAndFewerCoinsOpenTheInAppPanel()
		{
			MainMenu menu = MenuPlayer.Returning();
			// Health is lowered here so that the health refill later on has something to buy.
			PreferenceManager.setEnergyValue(1f);
			PreferenceManager.setPlayerHealth(40);
			GameRun.Send("MainMenu", "OnEnergyPressed");
			GameRun.Send("MainMenu", "OnEnergyRefillPressed");
			// Energy stays unchanged until the server answers.
			Assert.Equal(1f, EnergyManager.EnergyValue);
			GameRun.Wait(1f);
			Assert.Equal(3f, EnergyManager.EnergyValue);
			// A refill costs 10 coins: 24 − 10 = 14.
			Assert.Equal(14, Constants.getPlayerCoins());
			Assert.Equal("14", menu.coinCurrency.text);
			Assert.False(MenuPlayer.Shown(menu.Energy));

			// Full energy: nothing to buy.
			GameRun.Tap("MainMenu", "OnEnergyRefillPressed");
			// A refill at full energy spends nothing.
			Assert.Equal(14, Constants.getPlayerCoins());

			// A failed call spends nothing; its retry asks again.
			GameServer.Reachable = false;
			GameRun.Send("MainMenu", "OnHealthPressed");
			GameRun.Tap("MainMenu", "OnHealthRefillPressed");
			Assert.True(menu.errorScreen.gameObject.activeSelf);
			Assert.Equal(14, Constants.getPlayerCoins());
			Assert.Equal(40, PreferenceManager.getPlayeHealth());
			GameServer.Reachable = true;
			GameRun.Tap("ErrorScreen", "OnRetryPressed");
			Assert.Equal(100, PreferenceManager.getPlayeHealth());
			// The retry fills health and charges 10 more coins: 14 − 10 = 4.
			Assert.Equal(4, Constants.getPlayerCoins());
			Assert.False(MenuPlayer.Shown(menu.Health));

			PreferenceManager.setEnergyValue(0f);
			GameRun.Send("MainMenu", "OnEnergyPressed");
			GameRun.Tap("MainMenu", "OnEnergyRefillPressed");
			// 4 coins are below the price of 10, so the in-app panel replaces the energy popup and
			// nothing is spent.
			Assert.True(MenuPlayer.Shown(menu.IAPScreen));
			Assert.False(MenuPlayer.Shown(menu.Energy));
			Assert.Equal(0f, EnergyManager.EnergyValue);
			Assert.Equal(4, Constants.getPlayerCoins());
		}

		[Fact]
		public void AWinThatRaisesTheXpLevelShowsTheLevelUpScreenWhoseContinueGivesACoinAndFullEnergy()
		{
			// 3 xp plus the 2 that mission 2 gives makes 5, past level 1's limit of 4.
			MenuPlayer.Returning(unlocked: 2, xp: 3);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(4f);
			GameRun.Tap("MouseLook", "OnBeginPressed");
			// Two soldiers, the second about 30 s after the first.
			for (int k = 0; k < 2; k++)
				Mission.Kill(Mission.WaitFor(1, 40f)[0]);
			// This waits up to 20 s for the win screen to appear.
			for (int second = 0; second < 20 && GameRun.Find<LevelWinFail>() == null; second++)
				GameRun.Wait(1f);
			GameRun.Wait(3f);
			Assert.Equal(5, PreferenceManager.getXP());
			GameRun.Tap("LevelWinFail", "OnMainMenu");
			GameRun.Wait(1f);

			MainMenu menu = GameRun.Find<MainMenu>();
			Assert.True(MenuPlayer.Shown(menu.LevelUp));
			Assert.Equal("2", menu.levelUpScreenVal.text);
			Assert.Equal("2", menu.levelNumber.text);
			int coins = Constants.getPlayerCoins();
			// One energy is spent on the mission. Continue then adds a coin and refills energy to
			// 3.
			Assert.Equal(2f, EnergyManager.EnergyValue);
			GameRun.Tap("MainMenu", "OnLevelUpContinuePressed");
			Assert.Equal(coins + 1, Constants.getPlayerCoins());
			Assert.Equal(3f, EnergyManager.EnergyValue);
			Assert.False(MenuPlayer.Shown(menu.LevelUp));
		}

		[Fact]
		public void MissionCompleteCreditsOnSuccessOnlyFlagsLevelUpOnlyWhenTheLevelRisesAndAnswersLater()
		{
			MainMenu menu = MenuPlayer.Returning(xp: 0);
			Constants.ShouldShowLevelUp = false;
			ServerConstants.ResponceStatusCodes? answer = null;
			ServerCallHandler.SyncMissionComplete(menu, 3f, 100f, 3f, 1, 3, 2, 500, 1, 2, (code, msg) => answer = code);
			// The callback runs only after the server answers, and nothing is credited before
			// that.
			Assert.Null(answer);
			Assert.Equal(0, PreferenceManager.getXP());
			GameRun.Wait(0.1f);
			Assert.Equal(ServerConstants.ResponceStatusCodes.Success, answer);
			// Starting from 1200 cash and 24 coins, this call leaves 1700 and 26.
			Assert.Equal(new[] { 3, 1, 26, 1700 }, new[] { Constants.getPlayerXp(), Constants.CachedServerData_GangBO.killPoints, Constants.getPlayerCoins(), Constants.getPlayerCash() });
			// 3 xp is still under level 1's limit of 4, so no level-up is flagged.
			Assert.False(Constants.ShouldShowLevelUp);

			GameServer.Reachable = false;
			ServerCallHandler.SyncMissionComplete(menu, 3f, 100f, 3f, 1, 5, 2, 500, 1, 2, (code, msg) => answer = code);
			GameRun.Wait(0.1f);
			// A failed call leaves experience, coins and the flag unchanged.
			Assert.Equal(ServerConstants.ResponceStatusCodes.Failed, answer);
			Assert.Equal(3, PreferenceManager.getXP());
			Assert.Equal(26, Constants.getPlayerCoins());
			Assert.False(Constants.ShouldShowLevelUp);

			GameServer.Reachable = true;
			ServerCallHandler.SyncMissionComplete(menu, 3f, 100f, 3f, 0, 1, 0, 0, 1, 2, (code, msg) => answer = code);
			GameRun.Wait(0.1f);
			Assert.Equal(2, PreferenceManager.getXP_LEVEL());
			// Experience reaches level 1's limit of 4, so the level rises to 2 and the flag is
			// set.
			Assert.True(Constants.ShouldShowLevelUp);
			// The flag is static, so it is cleared again for the tests that follow.
			Constants.ShouldShowLevelUp = false;
		}

		[Fact]
		public void XpLevelAndLimitComeFromTheTableAndGrowPastItsEnd()
		{
			Host.Reset();
			// Reaching a limit moves the player to the next level (4 gives level 2). Past the
			// table's last level, each limit grows: 2193258 − 2127234 = 66024, then 67176.
			int[][] cases =
			{
				// xp, level, limit
				new[] { 0, 1, 4 }, new[] { 3, 1, 4 }, new[] { 4, 2, 8 }, new[] { 10, 3, 14 },
				new[] { 2127233, 99, 2127234 }, new[] { 2127234, 100, 2127234 }, new[] { 2127235, 101, 2193258 }, new[] { 2193259, 102, 2260434 }
			};
			foreach (int[] c in cases)
			{
				PlayerPrefs.SetInt("experience", c[0]);
				// The stored experience is read in first, before the level is worked out from it.
				ServerPreference.GetXP();
				int xp = 0, limit = 0;
				Assert.Equal(c[1], PreferenceManager.getXP_LEVEL(ref xp, ref limit));
				Assert.Equal(c[0], xp);
				Assert.Equal(c[2], limit);
			}
		}

		[Fact]
		public void GunStatUpgradesStayBelowTheirMaximumAndLevelsStopAtTen()
		{
			Host.Reset();
			for (int gun = 0; gun < 28; gun++)
			{
				// Upgrades add up; a step that would reach the maximum is dropped whole.
				int capacity = PreferenceManager.getAirGunCapacity(gun);
				PreferenceManager.upgradeAirGunCapacity(gun, 1);
				PreferenceManager.upgradeAirGunCapacity(gun, 1);
				// base + 1 + 1 + (max − base − 2) = max, so this step would reach the maximum and
				// is dropped.
				PreferenceManager.upgradeAirGunCapacity(gun, STATCONSTANTS.GunMaxCapacity[gun] - capacity - 2);
				Assert.Equal(capacity + 2, PreferenceManager.getAirGunCapacity(gun));

				float damage = PreferenceManager.getAirGunDamage(gun);
				PreferenceManager.upgradeAirGunDamage(gun, 10);
				PreferenceManager.upgradeAirGunDamage(gun, 10);
				PreferenceManager.upgradeAirGunDamage(gun, (int)(STATCONSTANTS.GunMaxDamage[gun] - damage) - 20);
				Assert.Equal(damage + 20f, PreferenceManager.getAirGunDamage(gun));
			}
			PreferenceManager.upgradeAirGunCapacityLevel(3, 9);
			// From 9, one step of 3 still goes through, to 12; the next step is refused.
			PreferenceManager.upgradeAirGunCapacityLevel(3, 3);
			PreferenceManager.upgradeAirGunCapacityLevel(3, 3);
			Assert.Equal(12, PreferenceManager.getAirGunCapacityLevel(3));
		}

		[Fact]
		public void TheGunsUpgradedCapacityAndDamageReachTheMission()
		{
			// Up to mission 3 the game plays gun 4: 6 rounds of 35 damage, twice that on the head.
			MenuPlayer.Returning(unlocked: 2);
			for (int i = 0; i < 2; i++)
			{
				PreferenceManager.upgradeAirGunCapacity(3, 1);
				// Capacity becomes 6 + 2 = 8, and damage becomes 35 + 2 × 10 = 55, or 110 on the
				// head.
				PreferenceManager.upgradeAirGunDamage(3, 10);
			}
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(4f);
			GameRun.Tap("MouseLook", "OnBeginPressed");
			Assert.Equal("/8", GameRun.Text("gunCapacity"));
			EnemyScript soldier = Mission.WaitFor(1)[0];
			Mission.Shoot(Mission.Head(soldier));
			Assert.True(soldier.isDead());
		}

		[Fact]
		public void CountersStartAtOneAndFlagsAndTimersKeepTheirRules()
		{
			// The reset starts from empty prefs, so the defaults are what gets read.
			Host.Reset();
			Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { PreferenceManager.getLevelNumber(), PreferenceManager.getHuntsNumber(),
				PreferenceManager.getRandomLevelNumber(), PreferenceManager.getSpecialLevelNumber() });
			PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
			Assert.Equal(2, PreferenceManager.getHuntsNumber());

			// A flag once set stays set.
			PreferenceManager.HasRatedUs = true;
			PreferenceManager.HasRatedUs = false;
			Assert.True(PreferenceManager.HasRatedUs);
			Assert.False(PreferenceManager.GetHasFinishedLevel(4));
			PreferenceManager.SetHasFinishedLevel(4, true);
			Assert.True(PreferenceManager.GetHasFinishedLevel(4) && !PreferenceManager.GetHasFinishedLevel(5));

			Assert.Equal(DateTime.MinValue, PreferenceManager.getPromoTimer());
			DateTime when = new DateTime(2030, 5, 6, 7, 8, 9);
			// CurrentCulture is shared state, so it is restored in finally whatever the outcome.
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				CultureInfo.CurrentCulture = new CultureInfo("en-US");
				PreferenceManager.setPromoTimer(when);
				PreferenceManager.setGameCloseTime();
				// The device's language changes before the next launch.
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				Assert.Equal(when, PreferenceManager.getPromoTimer());
				Assert.InRange(DateTime.Now - PreferenceManager.getGameCloseTime(), TimeSpan.Zero, TimeSpan.FromMinutes(1));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
			// A timer that was never set reads 0.
			Assert.Equal(0f, PreferenceManager.getGenericTimerValue("Upgrade"));
			PreferenceManager.setGenericTimerValue("Upgrade", 12f);
			Assert.Equal(12f, PreferenceManager.getGenericTimerValue("Upgrade"));

			// The leaderboard shows on the first five asks only.
			bool[] shows = Enumerable.Range(0, 6).Select(i => PreferenceManager.ShouldShowLeaderboard()).ToArray();
			Assert.Equal(new[] { true, true, true, true, true, false }, shows);
		}
	}
}
