using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The stand-and-deliver wave and the point A to B run (EnemySpawnManager, the
	/// enemies, SADLevelManager, Sniper3DEnemyHandler, PlayerScript).
	/// </summary>
	public class WaveTests
	{
		// Each enemy as it appears: the game time and where.
		readonly List<float> spawnTimes = new List<float>();
		readonly List<Vector3> spawnPoints = new List<Vector3>();
		readonly HashSet<EnemyScript> seen = new HashSet<EnemyScript>();

		// Runs frames until count enemies have appeared (at most max seconds).
		void RunUntilSpawned(int count, float max = 60f)
		{
			for (float t = 0f; spawnTimes.Count < count && t < max; t += GameRun.Frame)
			{
				Host.Step(GameRun.Frame);
				seen.RemoveWhere(e => e == null || e.isDead() || !e.gameObject.activeSelf);
				foreach (EnemyScript e in Mission.Live().Where(e => seen.Add(e)))
				{
					spawnTimes.Add(Time.time);
					spawnPoints.Add(e.transform.position);
				}
			}
			Assert.Equal(count, spawnTimes.Count);
		}

		[Fact]
		public void StandAndDeliver_SpawnsAtPointsOverLevelTime_KillsCount_LastKillCompletes()
		{
			// Mission 4: 3 soldiers over 72 s, one every 24 s, from the 3 soldier points in turn.
			Mission.Start(4);
			int completions = 0;
			EnemySpawnManager.OnLevelCompleted += () => completions++;
			Transform points = GameRun.Find<EnemySpawnManager>().SADlevelPositionData[0].SoldierSpawnPointParent.transform;
			for (int k = 1; k <= 3; k++)
			{
				RunUntilSpawned(k);
				Assert.True(Vector3.Distance(points.GetChild(k - 1).position, spawnPoints[k - 1]) < 0.2f);
				if (k > 1)
					Assert.InRange(spawnTimes[k - 1] - spawnTimes[k - 2], 23.9f, 24.1f);
				Mission.Kill(Mission.Live().Single());
				Assert.Equal(3 - k, LMC.g_enemyUnitsRemaining);
				Assert.Equal(k + "/3", GameRun.Text("txtEnemyCount"));
			}

			GameRun.Wait(10f);
			Assert.Equal(3, spawnTimes.Count);
			LevelWinFail end = Mission.End();
			Assert.True(end.WinTitle.activeSelf);
			Assert.False(Constants.isGameOver);
			GameRun.Wait(30f);
			Assert.Empty(Mission.Live());
			Assert.Equal(1, completions);
		}

		[Fact]
		public void EnemiesInRange_HurtPlayer_NotWhileShielded_NoHealthFailsLevel()
		{
			Mission.Start(4);
			PlayerScript player = GameRun.Find<PlayerScript>();
			EnemyScript soldier = Mission.WaitFor(1)[0];
			GameRun.Wait(3f);
			Assert.True(player.getHealth() < 100f);
			Assert.Equal(30f, Vector3.Distance(soldier.transform.position, new Vector3(0f, soldier.transform.position.y, 0f)), 1);

			GameRun.Send("HudScript", "OnInvulPressed");
			float shielded = player.getHealth();
			GameRun.Wait(9.5f);
			Assert.Equal(shielded, player.getHealth());
			GameRun.Wait(4f);
			Assert.True(player.getHealth() < shielded);

			for (int i = 0; i < 200 && !player.isPlayerDead(); i++)
				GameRun.Wait(1f);
			Assert.True(player.isPlayerDead());
			GameRun.Wait(2f);
			LevelWinFail end = Mission.End();
			Assert.True(end.LoseTitle.activeSelf);
			Assert.True(Constants.isGameOver && Constants.LevelFail);
		}

		[Fact]
		public void PointAtoB_SpawnsWithoutEnd_KillsAndExitsFreeSlots_EscapeCountFails()
		{
			// Mission 6: 4 soldiers run from Start (x -30) to Exit (x +30); 5 escapes fail it.
			Mission.Start(6);
			PlayerScript player = GameRun.Find<PlayerScript>();
			RunUntilSpawned(1);
			Assert.Equal(-30f, spawnPoints[0].x, 1);
			EnemyScript runner = Mission.Live().Single();
			GameRun.Wait(3f);
			for (int i = 0; i < 5 && !runner.isDead(); i++)
				Mission.Shoot(Mission.Head(runner));
			Assert.True(runner.isDead());
			Assert.Equal(3, LMC.g_enemyUnitsRemaining);
			Assert.Equal("1/4", GameRun.Text("txtEnemyCount"));
			Assert.Equal(0, LMC.totalEnemyUnitsInScene);

			// Five more come and get through: with the one killed, more than the level's 4 units.
			for (int k = 1; k <= 5; k++)
			{
				Assert.False(player.isPlayerDead());
				for (int i = 0; i < 100 && LMC.g_enemiesEscaped < k; i++)
					GameRun.Wait(0.5f);
				Assert.Equal(k, LMC.g_enemiesEscaped);
				Assert.Equal(Mission.Live().Length, LMC.totalEnemyUnitsInScene);
			}
			Assert.True(player.isPlayerDead());
			GameRun.Wait(2f);
			Assert.True(Mission.End().LoseTitle.activeSelf);
			Assert.True(Constants.isGameOver);
		}
	}
}
