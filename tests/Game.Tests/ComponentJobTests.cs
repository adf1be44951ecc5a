using UnityEngine;
using UnityEngine.Hosting;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Gameplay jobs without a screen of their own: the car chase, the environments, the soldier's
	/// animation states, the 2D Toolkit demo buttons and the DLC test controller.
	/// </summary>
	public class ComponentJobTests
	{
		const int AnimIdle = SoldierAnimScript.A_IDLE;

		// An angle in degrees as -180..180.
		static float Signed(float degrees)
		{
			// Only the range 180..360 is shifted, so 350 gives -10 and 180 stays 180.
			return degrees > 180f ? degrees - 360f : degrees;
		}

		// The car-chase scene: the thieves' car (tagged Vehicle) with its loader and the figures that
		// appear on it, the trigger that stops it, and two prisoners on the ground; the second one
		// must not panic.
		class Chase
		{
			public CarController car;
			public CarAIControl ai;
			public TheifCarChaseStart start;
			public TheifLoaderOnCar loader;
			/// <summary>
			/// This same array becomes start.EnemiesToBeActivated in Build, so the test and the
			/// trigger see the same two prisoners.
			/// </summary>
			public PrisonerBehaviour[] prisoners = new PrisonerBehaviour[2];
			public GameObject[] seats = new GameObject[2];

			public Chase()
			{
				// The host is cleared before registering, and one Step runs Start on every built
				// object.
				Host.Reset();
				Host.RegisterScene("Chase", Build);
				Host.LoadScene("Chase");
				Host.Step();
			}

			void Build()
			{
				GameObject carObject = new GameObject("TheifCar");
				// Only a contact from something tagged Vehicle starts the chase.
				carObject.tag = "Vehicle";
				carObject.AddComponent<BoxCollider>();
				car = carObject.AddComponent<CarController>();
				// 40 is the speed the car must get back once both prisoners are loaded.
				car.MaxSpeed = 40f;
				ai = carObject.AddComponent<CarAIControl>();

				GameObject loaderObject = new GameObject("Loader");
				loaderObject.transform.parent = carObject.transform;
				loaderObject.AddComponent<BoxCollider>();
				loader = loaderObject.AddComponent<TheifLoaderOnCar>();
				loader.TheifCar = ai;
				// There is one load slot per prisoner, and each is filled with the matching seat.
				loader.EnemiesToload = new GameObject[2];

				GameObject trigger = new GameObject("ChaseTrigger");
				trigger.AddComponent<BoxCollider>();
				start = trigger.AddComponent<TheifCarChaseStart>();
				start.EnemiesToBeActivated = prisoners;
				loader.policeCar = start;

				for (int i = 0; i < 2; i++)
				{
					GameObject seat = new GameObject("Seat" + (i + 1));
					seat.transform.parent = loaderObject.transform;
					seat.AddComponent<Animator>().SetInteger("Anim", AnimIdle);
					seat.AddComponent<PrisonerBehaviour>();
					// Seats start hidden. Loading a prisoner shows its seat running.
					seat.SetActive(false);
					seats[i] = seat;
					loader.EnemiesToload[i] = seat;

					GameObject prisoner = new GameObject("Prisoner" + (i + 1));
					// Only SudoEnemy contacts are loaded onto the car.
					prisoner.tag = "SudoEnemy";
					prisoner.AddComponent<BoxCollider>();
					prisoner.AddComponent<Animator>().SetInteger("Anim", AnimIdle);
					prisoners[i] = prisoner.AddComponent<PrisonerBehaviour>();
					// Prisoners stay disabled until the chase trigger enables them, one a second.
					prisoners[i].enabled = false;
				}
				// This prisoner must stay idle once enabled, as checked after the second run.
				prisoners[1].should_not_panic_if_activated = true;
			}

			public int Anim(GameObject go)
			{
				return go.GetComponent<Animator>().GetInteger("Anim");
			}
		}

		[Fact]
		public void ThiefCarChase_StopsTheCar_FreesPrisonersOneASecond_AndRestartsAtTopSpeedOnceLoaded()
		{
			Chase s = new Chase();

			// The car's contact stops it at MaxSpeed 0 and turns the trigger's collider off. Only
			// the first prisoner is enabled.
			Host.DeliverTrigger(s.start.gameObject, s.car.GetComponent<Collider>());
			Assert.Equal(0f, s.car.MaxSpeed);
			Assert.False(s.start.GetComponent<Collider>().enabled);
			Assert.True(s.prisoners[0].enabled);
			Assert.False(s.prisoners[1].enabled);

			// At 0.5 s the first prisoner is still idle. By 1.05 s it runs and the second is
			// enabled.
			Host.Run(0.5f);
			Assert.Equal(AnimIdle, s.Anim(s.prisoners[0].gameObject));
			Assert.False(s.prisoners[1].enabled);
			Host.Run(0.55f);
			Assert.Equal(SoldierAnimScript.A_RUN, s.Anim(s.prisoners[0].gameObject));
			Assert.True(s.prisoners[1].enabled);
			Host.Run(1f);
			Assert.Equal(AnimIdle, s.Anim(s.prisoners[1].gameObject));

			// The first prisoner is loaded: it is hidden, its seat runs, and the car stays off
			// until all are aboard.
			Host.DeliverTrigger(s.loader.gameObject, s.prisoners[0].GetComponent<Collider>());
			Assert.False(s.prisoners[0].gameObject.activeSelf);
			Assert.True(s.seats[0].activeSelf);
			Assert.Equal(SoldierAnimScript.A_RUN, s.Anim(s.seats[0]));
			Assert.False(s.ai.isCarOn);
			Assert.Equal(0f, s.car.MaxSpeed);

			// The last prisoner is loaded: the car restarts at 40 and the loader turns itself off.
			Host.DeliverTrigger(s.loader.gameObject, s.prisoners[1].GetComponent<Collider>());
			Assert.True(s.seats[1].activeSelf);
			Assert.True(s.ai.isCarOn);
			Assert.Equal(40f, s.car.MaxSpeed);
			Assert.False(s.loader.gameObject.activeSelf);
		}

		[Fact]
		public void ThiefCarChase_IgnoresOtherContactsAndASecondVehicleContact()
		{
			Chase s = new Chase();
			GameObject walker = new GameObject("Walker");
			Collider walkerCollider = walker.AddComponent<BoxCollider>();

			// Only a Vehicle starts the chase, and only the first time.
			Host.DeliverTrigger(s.start.gameObject, walkerCollider);
			Assert.Equal(40f, s.car.MaxSpeed);
			Assert.False(s.prisoners[0].enabled);
			Host.DeliverTrigger(s.start.gameObject, s.car.GetComponent<Collider>());
			// A second contact from the car changes nothing.
			Host.DeliverTrigger(s.start.gameObject, s.car.GetComponent<Collider>());
			// 2.5 s is long enough for both prisoners to be enabled.
			Host.Run(2.5f);

			// Only a SudoEnemy is loaded; the chase still starts at the speed before the stop.
			Host.DeliverTrigger(s.loader.gameObject, walkerCollider);
			Assert.True(walker.activeSelf);
			Assert.False(s.seats[0].activeSelf);
			Host.DeliverTrigger(s.loader.gameObject, s.prisoners[0].GetComponent<Collider>());
			Host.DeliverTrigger(s.loader.gameObject, s.prisoners[1].GetComponent<Collider>());
			// The speed comes back to the 40 from before the stop, not the stopped 0.
			Assert.Equal(40f, s.car.MaxSpeed);
		}

		[Fact]
		public void Environments_SwitchBetweenRegularAndCraft_AndTheLevelsLocatorTurnsInWorldTerms()
		{
			GameRun.Boot();
			GameRun.Wait(0.5f);
			EnvironmentManager env = EnvironmentLoadingManager.GetInstance()._Environment;
			Assert.True(env.USM_Env.activeSelf);

			// The downloaded craft environment, as the DLC mission screen hands it over (EnvReady).
			GameObject craft = new GameObject("Env_Craft");
			// This object must outlive the level load, as the null check below shows.
			craft.AddComponent<DonotDestroy>();
			env.craftEnv = craft;
			env.setCurrentEnv(true);
			Assert.True(craft.activeSelf);
			Assert.False(env.USM_Env.activeSelf);

			// A regular mission: its HUD switches back to the regular world; the craft one is kept.
			GameRun.Send("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(3f);
			Assert.Equal("Level0", Application.loadedLevelName);
			Assert.True(env.USM_Env.activeSelf);
			// Unity's == treats a destroyed object as null, so this checks the craft was not
			// destroyed.
			Assert.True(craft != null);
			Assert.False(craft.activeSelf);
			Assert.Same(craft, env.craftEnv);

			// Absolute rotation: turning the locator does not turn the sun.
			GameObject locator = GameObject.FindGameObjectWithTag("EnvironmentPositionLocator");
			Transform sun = locator.GetComponent<Sniper3DDayNightCycle>().sun;
			// Yawing the locator by 90° must leave the sun's yaw within 1° of zero. Signed lets
			// 359.5 count as -0.5.
			locator.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			Host.Step();
			float yaw = sun.rotation.eulerAngles.y;
			Assert.True(Mathf.Abs(Signed(yaw)) < 1f, "sun yaw " + yaw);
		}

		[Fact]
		public void Environments_ARegularLevelAdoptsAndHidesACraftEnvironmentLeftShowing()
		{
			GameRun.Boot();
			GameRun.Wait(0.5f);
			EnvironmentManager env = EnvironmentLoadingManager.GetInstance()._Environment;
			// The craft is never handed to the manager. The regular level must find it, take it
			// and hide it.
			GameObject craft = new GameObject("Env_Craft");
			craft.AddComponent<DonotDestroy>();

			GameRun.Send("MainMenu", "OnPlayButtonPressed");
			GameRun.Wait(3f);
			Assert.Equal("Level0", Application.loadedLevelName);
			Assert.Same(craft, env.craftEnv);
			Assert.False(craft.activeSelf);
			Assert.True(env.USM_Env.activeSelf);
		}

		static SoldierAnimScript Soldier(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Animator>();
			return go.AddComponent<SoldierAnimScript>();
		}

		static int Anim(SoldierAnimScript soldier)
		{
			return soldier.GetComponent<Animator>().GetInteger("Anim");
		}

		[Fact]
		public void SoldierAnimation_RunsIdlesFiresAndDies_ARunningSoldierFallsStanding()
		{
			Host.Reset();
			SoldierAnimScript firing = null;
			Host.RegisterScene("Soldiers", () => firing = Soldier("Firing"));
			Host.LoadScene("Soldiers");
			// The soldier is set to idle before its first Step. Starting switches it to running.
			firing.GetComponent<Animator>().SetInteger("Anim", AnimIdle);
			Host.Step();
			Assert.Equal(SoldierAnimScript.A_RUN, Anim(firing));

			firing.setAnimState(SoldierAnimScript.A_IDLE);
			Assert.Equal(SoldierAnimScript.A_IDLE, Anim(firing));
			firing.setAnimState(SoldierAnimScript.A_FIRE);
			Assert.Equal(SoldierAnimScript.A_FIRE, Anim(firing));

			// A soldier spawned as a copy of another has its own animator: it runs, the first fires on.
			SoldierAnimScript running = ((GameObject)Object.Instantiate(firing.gameObject)).GetComponent<SoldierAnimScript>();
			Host.Step();
			Assert.Equal(SoldierAnimScript.A_RUN, Anim(running));
			Assert.Equal(SoldierAnimScript.A_FIRE, Anim(firing));
			firing.setAnimState(SoldierAnimScript.A_DEATHSITTING);
			running.setAnimState(SoldierAnimScript.A_DEATHSITTING);
			Assert.Equal(SoldierAnimScript.A_DEATHSITTING, Anim(firing));
			// A running soldier given a sitting death falls standing instead. A firing soldier
			// sits.
			Assert.Equal(SoldierAnimScript.A_DEATHSTANDING, Anim(running));
		}

		[Fact]
		public void SoldierAnimation_AReusedSoldierStartsRunningAgain()
		{
			Host.Reset();
			SoldierAnimScript soldier = null;
			Host.RegisterScene("Soldiers", () => soldier = Soldier("Soldier"));
			Host.LoadScene("Soldiers");
			Host.Step();
			soldier.setAnimState(SoldierAnimScript.A_FIRE);

			// Disabling and re-enabling the soldier puts it back to running, so the sitting death
			// turns into standing.
			soldier.gameObject.SetActive(false);
			soldier.gameObject.SetActive(true);
			soldier.setAnimState(SoldierAnimScript.A_DEATHSITTING);
			Assert.Equal(SoldierAnimScript.A_DEATHSTANDING, Anim(soldier));
		}

		[Fact]
		public void Tk2dDemo_SpinsLeftRightAndStops_AndReloadsTheCurrentScene()
		{
			Host.Reset();
			Host.RegisterScene("Other", () => new GameObject("OtherThing"));
			Host.RegisterScene("Demo", () =>
			{
				new GameObject("Spinner").AddComponent<tk2dDemoButtonController>();
				new GameObject("ReloadButton").AddComponent<tk2dDemoReloadController>();
			});
			Host.LoadScene("Demo");
			Host.Step();
			GameObject spinner = Host.Find("Spinner");

			Assert.True(Host.Send(spinner, "SpinLeft"));
			Host.Run(1f);
			// One second of left spin gives 4°. Two seconds of right spin give 4 − 8 = −4°, and
			// stopping holds that. All are checked to 1 decimal.
			Assert.Equal(4f, spinner.transform.eulerAngles.y, 1);
			Assert.True(Host.Send(spinner, "SpinRight"));
			Host.Run(2f);
			Assert.Equal(-4f, Signed(spinner.transform.eulerAngles.y), 1);
			Assert.True(Host.Send(spinner, "StopSpinning"));
			Host.Run(1f);
			Assert.Equal(-4f, Signed(spinner.transform.eulerAngles.y), 1);

			Assert.True(Host.Send(Host.Find("ReloadButton"), "Reload"));
			Host.Step();
			Assert.Equal("Demo", Application.loadedLevelName);
			// The reload destroyed the old spinner, and the new one starts at 0°. Objects of other
			// scenes do not come back.
			Assert.True(spinner == null);
			Assert.Equal(0f, Host.Find("Spinner").transform.eulerAngles.y);
			Assert.Null(Host.Find("OtherThing"));
		}

		[Fact]
		public void DlcTestController_ClearsMovementFlagOnlyOnceItWasSet()
		{
			Host.Reset();
			DLCScriptController controller = null;
			MovingObject mover = null;
			Host.RegisterScene("DLC", () =>
			{
				controller = new GameObject("DLCScriptController").AddComponent<DLCScriptController>();
				controller.shouldStopMovement = true;
				GameObject moving = new GameObject("MovingObject");
				moving.tag = "TestObj";
				mover = moving.AddComponent<MovingObject>();
			});
			Host.LoadScene("DLC");

			// Not moving yet: the request stays pending.
			Host.Run(2.5f);
			Assert.True(controller.shouldStopMovement);

			mover.MovementFlag = true;
			Host.Step();
			float z = mover.transform.position.z;
			// A flagged mover moves along +z, so z is above 0 after one Step.
			Assert.True(z > 0f);
			Host.Run(1f);
			Assert.False(mover.MovementFlag);
			Assert.False(controller.shouldStopMovement);
			z = mover.transform.position.z;
			Host.Run(1f);
			// Once the flag and the request are cleared, the mover stays put.
			Assert.Equal(z, mover.transform.position.z);
		}
	}
}
