using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The HUD in a mission (HudScript): texts, counter, powers, refills, slow motion, pause.
	/// </summary>
	public class HudTests
	{
		// Every power costs 33 at the first upgrade levels.
		const float Cost = 33f;

		static float Power()
		{
			// Remaining power is the bar's fill times the player's full power.
			return GameRun.Find<HudScript>().PowerBar.transform.localScale.x * PreferenceManager.getPlayePower();
		}

		[Fact]
		public void Hud_ShowsMission_CountsKills_PowersSpendTheirCostOneAtATime()
		{
			Mission.Start(4);
			HudScript hud = GameRun.Find<HudScript>();
			Assert.Equal("Mission 4", hud.missionTitle.text);
			Assert.Equal(Constants.Intel, hud.Intel.text.Replace("\n", " "));
			EnemyScript first = Mission.WaitFor(1)[0];
			Assert.Equal("0/3", GameRun.Text("txtEnemyCount"));
			float full = Power();

			GameRun.Send("HudScript", "OnInvulPressed");
			// The second press of an active power is ignored, so only one Cost is spent.
			GameRun.Send("HudScript", "OnInvulPressed");
			Assert.Equal(full - Cost, Power(), 2);

			GameRun.Send("HudScript", "OnAirStrikePressed");
			GameRun.Send("HudScript", "OnAirStrikePressed");
			Assert.Equal(full - 2 * Cost, Power(), 2);
			GameRun.Wait(2.5f);
			Assert.True(first.isDead());
			Assert.Equal("1/3", GameRun.Text("txtEnemyCount"));
			Assert.Equal(2, LMC.g_enemyUnitsRemaining);

			// Too little power left for the mines.
			GameRun.Send("HudScript", "OnAirStrikePressed");
			Assert.Equal(full - 3 * Cost, Power(), 2);
			GameRun.Send("HudScript", "OnMinesPressed");
			Assert.Equal(full - 3 * Cost, Power(), 2);
			Transform mines = GameRun.Find<PowerMineScript>().transform;
			Assert.All(mines.Cast<Transform>(), mine => Assert.False(mine.gameObject.activeSelf));

			// Refilled, the mines are laid and take the next soldier that walks over one.
			GameRun.Send("HudScript", "OnPowerUpBtnPressed");
			GameRun.Send("HudScript", "OnMinesPressed");
			// The refill restored full power, so only the mines' 33 is gone.
			Assert.Equal(full - Cost, Power(), 2);
			Assert.All(mines.Cast<Transform>(), mine => Assert.True(mine.gameObject.activeSelf));
			// The loop waits up to 40 s for a soldier to step on a mine.
			for (int i = 0; i < 40 && LMC.g_enemyUnitsRemaining > 1; i++)
				GameRun.Wait(1f);
			Assert.Equal(1, mines.Cast<Transform>().Count(mine => !mine.gameObject.activeSelf));
			Assert.Equal("2/3", GameRun.Text("txtEnemyCount"));
		}

		[Fact]
		public void Refills_CostOneCoin_SlowMotionDrainsThenRefillsBreather()
		{
			Mission.Start(4);
			PlayerScript player = GameRun.Find<PlayerScript>();
			HudScript hud = GameRun.Find<HudScript>();
			int coins = Constants.getPlayerCoins();

			// Full power and health: nothing to refill, nothing spent.
			GameRun.Send("HudScript", "OnPowerUpBtnPressed");
			GameRun.Send("HudScript", "OnHealthBtnPressed");
			// A refill of a full bar costs no coin.
			Assert.Equal(coins, Constants.getPlayerCoins());

			Mission.WaitFor(1);
			GameRun.Wait(4f);
			Assert.True(player.getHealth() < 100f);
			GameRun.Send("HudScript", "OnHealthBtnPressed");
			Assert.Equal(100f, player.getHealth());
			Assert.Equal(coins - 1, Constants.getPlayerCoins());
			Assert.Equal((coins - 1).ToString(), GameRun.Text("txtCoin"));
			GameRun.Send("HudScript", "OnAirStrikePressed");
			// The power refill costs one more coin and brings the bar back to 1.
			GameRun.Send("HudScript", "OnPowerUpBtnPressed");
			Assert.Equal(1f, hud.PowerBar.transform.localScale.x);
			Assert.Equal(coins - 2, Constants.getPlayerCoins());

			GameRun.Send("HudScript", "OnSloMoPressed");
			// Slow motion runs at 0.1 time scale, and 5 s leave the breather bar between 30% and
			// 70%.
			Assert.Equal(0.1f, Time.timeScale);
			GameRun.Wait(5f);
			Assert.InRange(hud.BreatherBar.localScale.x, 0.3f, 0.7f);
			// Pressed again while it runs or refills: nothing.
			GameRun.Send("HudScript", "OnSloMoPressed");
			GameRun.Wait(6f);
			// Time is back to normal but the bar is still refilling. Until it is full, presses do
			// nothing.
			Assert.Equal(1f, Time.timeScale);
			Assert.True(hud.BreatherBar.localScale.x < 1f);
			GameRun.Send("HudScript", "OnSloMoPressed");
			Assert.Equal(1f, Time.timeScale);
			GameRun.Wait(11f);
			Assert.Equal(1f, hud.BreatherBar.localScale.x);
			GameRun.Send("HudScript", "OnSloMoPressed");
			Assert.Equal(0.1f, Time.timeScale);
		}

		[Fact]
		public void Pause_StopsTime_ResumeGoesOn_QuitLeavesForMenu()
		{
			Mission.Start(4);
			HudScript hud = GameRun.Find<HudScript>();
			GameRun.Tap("HudScript", "onBackPause");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Methods.isPaused());
			Assert.True(hud.pausePanel.activeSelf);
			Assert.False(hud.hudItems.activeSelf);

			GameRun.Tap("HudScript", "onPauseNo");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(hud.pausePanel.activeSelf);
			Assert.True(hud.hudItems.activeSelf);

			GameRun.Tap("HudScript", "onBackPause");
			GameRun.Tap("HudScript", "onPauseYes");
			GameRun.Wait(2f);
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.False(Methods.isPaused());
		}
	}
}
