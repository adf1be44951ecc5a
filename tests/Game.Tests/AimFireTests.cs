using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// What the gameplay tests share: reaching a mission as a player does, and shooting
	/// unzoomed (the scope's sway only moves the view while zoomed), aimed by computing the view.
	/// </summary>
	static class Mission
	{
		// Seconds between shots of the slowest gun, and a little more.
		public const float ShotGap = 1.6f;

		/// <summary>
		/// A new player's first Play starts mission 1 at once; Begin then plays the binocular intro.
		/// </summary>
		public static void First()
		{
			GameRun.Boot();
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(1f);
			Assert.Equal("Level0", Application.loadedLevelName);
			GameRun.Tap("MouseLook", "OnBeginPressed");
		}

		/// <summary>
		/// A player past the tutorials picks mission n on the mission screen, starts it and presses Begin.
		/// </summary>
		public static void Start(int n)
		{
			GameRun.Boot();
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(true);
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			for (int i = 0; i < 40 && GameRun.Text("MissionTitle") != n + "/30"; i++)
				GameRun.Send("LevelWindowManager", int.Parse(GameRun.Text("MissionTitle").Split('/')[0]) < n ? "OnNextMission" : "OnPreviousMission");
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			for (int i = 0; i < 10 && Application.loadedLevelName == "Menu"; i++)
				GameRun.Wait(1f);
			Assert.Equal("Level" + (n - 1), Application.loadedLevelName);
			GameRun.Tap("MouseLook", "OnBeginPressed");
		}

		public static EnemyScript[] Live()
		{
			return Object.FindObjectsOfType<EnemyScript>().Where(e => !e.isDead()).ToArray();
		}

		// Waits (at most max seconds) until count enemies are alive, then lets them walk into range.
		public static EnemyScript[] WaitFor(int count, float max = 40f)
		{
			for (float t = 0f; Live().Length < count && t < max; t += 0.5f)
				GameRun.Wait(0.5f);
			GameRun.Wait(5f);
			Assert.True(Live().Length >= count, "fewer than " + count + " enemies came");
			return Live();
		}

		public static Vector3 Head(EnemyScript enemy)
		{
			return enemy.transform.FindChild("Head").position;
		}

		public static MouseLook Look()
		{
			return GameRun.Find<MouseLook>();
		}

		/// <summary>
		/// Reloads an empty gun first, then points the view at the spot, presses Space and waits
		/// out the gun's rate of fire.
		/// </summary>
		public static void Shoot(Vector3 at, float after = ShotGap)
		{
			if (GameRun.Text("gunBullets") == "0")
			{
				Host.PressKey(KeyCode.Space);
				GameRun.Wait(2.5f);
			}
			Look().transform.LookAt(at);
			Host.PressKey(KeyCode.Space);
			GameRun.Wait(after);
		}

		// Lets the enemy walk into range, then shoots its head until it is dead.
		public static void Kill(EnemyScript enemy)
		{
			GameRun.Wait(4f);
			for (int i = 0; i < 6 && !enemy.isDead(); i++)
				Shoot(Head(enemy));
			Assert.True(enemy.isDead());
		}

		// Mission 1 won with two air strikes, one for each soldier; then the level-end screen.
		public static void WinFirst(System.Action beforeEnd = null)
		{
			First();
			for (int k = 0; k < 2; k++)
			{
				WaitFor(1);
				GameRun.Send("HudScript", "OnAirStrikePressed");
				GameRun.Wait(3f);
			}
			beforeEnd?.Invoke();
			GameRun.Wait(8f);
		}

		public static float Pitch()
		{
			return (float)System.Math.Asin(Look().transform.forward.y) * Mathf.Rad2Deg;
		}

		public static float Yaw()
		{
			Vector3 f = Look().transform.forward;
			return (float)System.Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
		}

		// The level-end screen is up and its panel slid in once the server answered.
		public static LevelWinFail End()
		{
			LevelWinFail end = GameRun.Find<LevelWinFail>();
			Assert.NotNull(end);
			return end;
		}
	}

	/// <summary>
	/// Aim and fire (MouseLook).
	/// </summary>
	public class AimFireTests
	{
		[Fact]
		public void AimAndFire_HeadShotsKill_LastKillPlaysKillShot()
		{
			Mission.First();
			EnemyScript first = Mission.WaitFor(1)[0];
			HudScript hud = GameRun.Find<HudScript>();

			// A drag to the right and up turns the view that way.
			Play.Program.Drag(30f, 10f, 30);
			Assert.True(Mission.Yaw() > 5f && Mission.Pitch() > 2f);

			Mission.Shoot(Mission.Head(first), 0.2f);
			Assert.Equal("5", GameRun.Text("gunBullets"));
			Assert.Equal(30f, first.health); // gun 4 deals 35, doubled on the head
			Assert.Equal(1, Constants.HeadShots);
			Assert.True(hud.headShot.activeSelf);
			GameRun.Wait(Mission.ShotGap);
			Mission.Shoot(Mission.Head(first));
			Assert.True(first.isDead());
			Assert.Equal("1/2", GameRun.Text("txtEnemyCount"));
			Assert.False(Constants.KillShotActive);

			EnemyScript last = Mission.WaitFor(1)[0];
			Mission.Shoot(Mission.Head(last));
			Mission.Shoot(Mission.Head(last), 0.1f);
			Assert.True(Constants.KillShotActive);
			Assert.True(Time.timeScale < 1f);
			Assert.True(last.gameObject.activeSelf);
			GameRun.Wait(10f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("2/2", GameRun.Text("txtEnemyCount"));
			Assert.True(Mission.End().gameObject.activeSelf);
		}
			[Fact]
		public void Drag_ClampsPitch_ZoomEasesFieldOfViewToZoomLevel()
		{
			Mission.First();
			GameRun.Wait(5f);
			MouseLook look = Mission.Look();
			Camera camera = look.GetComponent<Camera>();

			Play.Program.Drag(0f, 150f, 90);
			Assert.InRange(Mission.Pitch(), 59.9f, 60.1f);
			// The next touch starts from where the view is (it once snapped down).
			Play.Program.Drag(10f, 0f, 10);
			Assert.InRange(Mission.Pitch(), 59.9f, 60.1f);
			Play.Program.Drag(0f, -200f, 90);
			Assert.InRange(Mission.Pitch(), -60.1f, -59.9f);

			GameRun.Tap("MouseLook", "ToggleZoom");
			GameRun.Wait(3f);
			float target = (look.maxFOV - look.minFOV) * look.zoomLevel + look.minFOV;
			Assert.True(look.isZoomed);
			Assert.InRange(camera.fieldOfView, target - 0.5f, target + 0.5f);
			// Held, the scope dial takes the vertical drag, turned to its top it widens the view fully,
			// and the view itself does not move.
			float pitch = Mission.Pitch();
			GameRun.Send("ScopeZoomDial", "OnDialPressed");
			Play.Program.Drag(0f, 300f, 60);
			GameRun.Send("ScopeZoomDial", "OnDialReleased");
			Assert.Equal(1f, look.zoomLevel);
			Assert.InRange(Mission.Pitch(), pitch - 1f, pitch + 1f);
			GameRun.Wait(3f);
			Assert.InRange(camera.fieldOfView, look.maxFOV - 0.5f, look.maxFOV + 0.5f);

			GameRun.Tap("MouseLook", "ToggleZoom");
			Assert.False(look.isZoomed);
			Assert.Equal(look.defaultFOV, camera.fieldOfView);
		}

		[Fact]
		public void Fire_CountsDown_HoldsToRateOfFire_ReloadsWhenEmpty()
		{
			Mission.First();
			GameRun.Wait(5f);
			MouseLook look = Mission.Look();
			Vector3 sky = look.transform.position + new Vector3(0f, 100f, 100f);

			Mission.Shoot(sky, 0.2f);
			// Pressed again before the gun is ready: no shot.
			Mission.Shoot(sky);
			Assert.Equal("5", GameRun.Text("gunBullets"));
			for (int i = 0; i < 5; i++)
				Mission.Shoot(sky);
			Assert.Equal("0", GameRun.Text("gunBullets"));

			// The empty gun's next tap reloads, dropping the scope until the reload is done.
			GameRun.Tap("MouseLook", "ToggleZoom");
			Host.PressKey(KeyCode.Space);
			GameRun.Wait(0.5f);
			Assert.False(look.isZoomed);
			Assert.Equal("0", GameRun.Text("gunBullets"));
			GameRun.Wait(2f);
			Assert.Equal("6", GameRun.Text("gunBullets"));
			Assert.True(look.isZoomed);
		}

		[Fact]
		public void BodyHits_DealPlainDamage_VehicleShowsHitThenExplosion()
		{
			Mission.Start(15);
			EnemyScript humv = null;
			bool soldierHit = false;
			for (float t = 0f; humv == null && t < 130f; t += 1f)
			{
				humv = Mission.Live().FirstOrDefault(e => e.isVehical);
				EnemyScript soldier = Mission.Live().FirstOrDefault(e => e.isSoldier);
				if (humv != null || soldier == null)
					GameRun.Wait(1f);
				else if (!soldierHit && soldier.health == 100f)
				{
					// A body hit: gun 1's plain damage, a blood splat, no headshot.
					GameRun.Wait(5f);
					Mission.Shoot(soldier.transform.position + Vector3.up * 1.5f, 0.2f);
					Assert.Equal(80f, soldier.health);
					Assert.Equal(0, Constants.HeadShots);
					Assert.NotNull(Host.Find("BloodSplatPrefab(Clone)"));
					soldierHit = true;
				}
				else
					Mission.Shoot(Mission.Head(soldier));
			}
			Assert.NotNull(humv);
			GameRun.Wait(6f);

			Mission.Shoot(humv.transform.position + Vector3.up * 1.25f, 0.2f);
			Assert.Equal(280f, humv.health);
			Assert.True(Host.Find("BulletHitPrefab(Clone)").activeInHierarchy);
			GameRun.Wait(2.5f);
			Assert.Null(Host.Find("BulletHitPrefab(Clone)"));
			// A head hit does not blow a vehicle up; the body hit that kills it does.
			for (int i = 0; i < 20 && humv.health > 40f; i++)
				Mission.Shoot(Mission.Head(humv));
			Mission.Shoot(humv.transform.position + Vector3.up * 1.25f);
			Assert.False(humv.isDead());
			Mission.Shoot(humv.transform.position + Vector3.up * 1.25f, 0.2f);
			Assert.True(humv.isDead());
			Assert.True(Host.Find("BulletExplodePrefab(Clone)").activeInHierarchy);
		}
	}
}
