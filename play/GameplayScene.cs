using UnityEngine;

namespace Play
{
	/// <summary>
	/// One builder for every gameplay scene ("Level0".."Level29", "Boss1".."Boss5", "Endless",
	/// "DLC_Level"): the camera rig with MouseLook and its 28 guns, the HUD with the level-end screen,
	/// the player, the spawn manager with its points and enemy prefabs, and the scene's helpers.
	/// The player is a sniper on a rooftop above the origin, looking down +z; the spawn points lie
	/// ahead, below the horizon.
	/// </summary>
	static class GameplayScene
	{
		const int GunCount = 28;
		// MouseLook's special guns, in SGAnimation order.
		static readonly int[] SpecialGuns = { 8, 9, 10, 11, 20, 21, 22, 23 };

		public static void Build(string scene)
		{
			GameObject locator = Make.Obj("EnvironmentPositionLocator");
			locator.tag = "EnvironmentPositionLocator";
			Sniper3DDayNightCycle cycle = locator.AddComponent<Sniper3DDayNightCycle>();
			cycle.sun = Make.Obj("Sun", cycle.gameObject, new Vector3(0f, 100f, 0f)).transform;

			PlayerScript player = Make.Add<PlayerScript>("Player");
			MouseLook look = BuildCamera(player);
			HudScript hud = BuildHud(player, look);
			Texts(scene, hud, look);
			BuildSpawns(scene, hud, player);

			Make.Add<Sniper3DEnemyHandler>("Sniper3DEnemyHandler");
			BuildPools();
			Make.Add<PoolingSystem>("PoolingSystem");

			// Three mines, laid in front of the player when deployed.
			PowerMineScript mines = Make.Add<PowerMineScript>("Mines");
			for (int i = 0; i < 3; i++)
				Make.Obj("Mine" + (i + 1), mines.gameObject, new Vector3(-6f + 6f * i, 0f, 32f), false);
			Make.Add<AirStrikeScript>("AirStrike", null).transform.position = new Vector3(0f, 50f, 40f);
			Make.Add<progressionlevelmanager>("ProgressionLevelManager");

			if (scene == "DLC_Level")
			{
				Make.Add<DLCScriptController>("DLCScriptController");
				GameObject moving = Make.Obj("MovingObject", null, new Vector3(0f, 0f, 60f));
				moving.tag = "TestObj";
				moving.AddComponent<MovingObject>();
			}
		}

		static MouseLook BuildCamera(PlayerScript player)
		{
			GameObject rig = Make.Obj("CameraParent", null, new Vector3(0f, 10f, 0f));
			GameObject cameraObject = Make.Obj("Main Camera", rig);
			cameraObject.tag = "MainCamera";
			cameraObject.AddComponent<Camera>().fieldOfView = 60f;
			CameraFade fade = cameraObject.AddComponent<CameraFade>();
			MouseLook look = cameraObject.AddComponent<MouseLook>();
			// One pixel of drag per frame turns the view target by one degree unzoomed.
			look.noZoomSensitivity = 10f;
			look.zoomSensitivity = 5f;
			look.CameraParent = rig;
			look.Player = player.gameObject;

			Make.Fill(look, cameraObject, "bulletCastPoint", "shellTransform", "-BloodSplat", "-stickmanModel",
				"shellSound", "BulletHitSound", "SloMoSound", "PoliceSound");
			look.bulletCastPointLeft = Make.Obj("bulletCastPointLeft", cameraObject, new Vector3(-0.1f, 0f, 0f)).transform;
			look.bulletCastPointRight = Make.Obj("bulletCastPointRight", cameraObject, new Vector3(0.1f, 0f, 0f)).transform;
			look.bulletCastPointUp = Make.Obj("bulletCastPointUp", cameraObject, new Vector3(0f, 0.1f, 0f)).transform;
			look.bulletCastPointDown = Make.Obj("bulletCastPointDown", cameraObject, new Vector3(0f, -0.1f, 0f)).transform;
			look._SniperAnimator = Make.Add<Animator>("SniperArms", cameraObject);
			Make.Add<DummyScript>("KillCamDummy", cameraObject);
			Make.Add<EmptyScript>("LookHelper", cameraObject);

			// The guns: one section per gun, each with its animator, muzzle flash, fire effect point
			// and kill-shot emit point. Only the selected one is active (MouseLook.updateGun).
			GameObject guns = Make.Obj("Guns", cameraObject, new Vector3(0f, 0f, -0.96f));
			look.Guns = guns;
			look.GunsSection = Make.Many(GunCount, i => Make.Obj("Gun" + (i + 1), guns));
			look.GunsAnimators = Make.Many(GunCount, i => look.GunsSection[i].AddComponent<Animator>());
			look.MuzzleFlash = Make.Many(GunCount, i => Make.Obj("MuzzleFlash", look.GunsSection[i], new Vector3(0f, 0f, 1.2f), false));
			look.fireEffectTransform = Make.Many(GunCount, i => Make.Obj("FireEffect", look.GunsSection[i], new Vector3(0f, 0f, 1.2f)));
			for (int i = 0; i < GunCount; i++)
				Make.Add<Sniper3DCannonEmitPoint>("CannonEmitPoint", look.GunsSection[i]).transform.localPosition = new Vector3(0f, 0f, 1.2f);
			look.SGAnimation = Make.Many(SpecialGuns.Length, i => look.GunsSection[SpecialGuns[i]].AddComponent<SpecialGunAnimScript>());
			player.GameItems = guns;

			// The kill-shot cinematic: a camera that follows the bullet.
			look.KillShotCamera = Make.Add<Animation>("KillShotCamera", rig);
			look.KillShotCamera.gameObject.AddComponent<Camera>();
			look.killShotBullet = Make.Obj("KillShotBullet", rig, false);
			Make.Obj("Fire Burst", look.killShotBullet);
			look.killshotShell = Make.Obj("KillShotShell", look.killShotBullet);
			look.killshotParticle = Make.Obj("KillShotParticle", look.killShotBullet);

			Bullet bullet = Make.Add<Bullet>("BulletPrefab", null, false);
			bullet.explosionPrefab = Make.Obj("BulletExplosionPrefab", null, false).transform;
			look.bulletPrefab = bullet;

			GameObject gestures = Make.Obj("FingerGestures");
			look.drag = gestures.AddComponent<DragRecognizer>();
			gestures.AddComponent<FingerDownDetector>();
			look.gunSounds = new AudioSource[0];
			look.firePoints = new Transform[0];
			fade.fadeOverlay = Make.Add<tk2dSprite>("FadeOverlay", cameraObject, false);
			return look;
		}

		static HudScript BuildHud(PlayerScript player, MouseLook look)
		{
			GameObject root = Make.Obj("HUD");
			root.tag = "Hud";
			HudScript hud = root.AddComponent<HudScript>();
			hud.hudCamera = root.AddComponent<tk2dCamera>();
			root.AddComponent<Camera>();
			hud.player = player;

			// The mission introduction shown until Begin is pressed.
			GameObject begin = Make.Obj("BeginScreen", root);
			look.beginScreen = begin;
			Make.Fill(look, begin, "beginScreenCamera", "beginScreenObjective", "d2txt", "-binoculour", "-infoTextForEndless");
			Make.Fill(hud, begin, "missionTitle", "Objective", "Target", "Intel", "-MissionDetailsDialog");

			// In play: bars, counters, fire and zoom buttons, the magazine.
			Make.Fill(hud, root, "-hudItems", "-gameItems", "aim", "-zoomScope", "-TutorialPanel", "-pausePanel",
				"-distaceShot", "-headShot", "-wingShot", "-CivilianWarning", "plusBtnSound", "airstrikeLaunchSound", "minePlotSound");
			Make.Fill(hud, hud.hudItems, "HealthBar", "PowerBar", "hBarSprite", "enemiesKilledBar", "BreatherBar",
				"txtCash", "txtCoin", "txtLvl", "txtEnemyCount", "txtEscapeCount");
			Make.Fill(hud, hud.pausePanel, "SoundText");
			Make.Fill(look, hud.hudItems, "Fire1", "Fire2", "ZoomButton", "gunCapacity", "gunBullets", "-reloadText", "promoPanel");
			look.FireButton = new tk2dSprite[] { Make.Add<tk2dSprite>("FireButtonLeft", hud.hudItems), Make.Add<tk2dSprite>("FireButtonRight", hud.hudItems) };
			look.bullets = Make.Many(5, i => Make.Obj("Bullet" + (i + 1), hud.hudItems));
			look.scopeSlider = Make.Add<ScopeZoomScript>("ScopeZoomDial", hud.zoomScope);
			Make.Button("ShieldButton", hud.gameItems);
			Make.Button("AirStrikeButton", hud.gameItems);
			Make.Button("MinesButton", hud.gameItems);
			player.hitSprite = Make.Obj("HitSprite", root, false);
			player.BloodSplat = Make.Obj("ScreenBlood", root, false);

			GameObject store = Make.Obj("Store", root, false);
			hud.store = store.AddComponent<NewStoreScript>();
			hud.store.gunModels = Make.Many(GunCount, i => Make.Obj("GunModel" + (i + 1), store));

			// The error screen shows itself by activating its object.
			ErrorScreenHandler errors = Make.Add<ErrorScreenHandler>("ErrorScreen", root, false);
			errors.messageText = Make.Text("ErrorMessage", errors.gameObject);

			BuildLevelEnd(root, hud, look, errors);

			Sniper3DGameplayTutorialManager tutorial = Make.Add<Sniper3DGameplayTutorialManager>("GameplayTutorial", root);
			Make.Fill(tutorial, root, "-DragPrompt", "-ZoomButtonPrompt", "-FireButtonPrompt", "-ZoomScopePrompt", "-SlowMoPrompt", "-Elimination");
			return hud;
		}

		// The level-end screen: inactive until the HUD shows it on a win or a loss.
		static void BuildLevelEnd(GameObject root, HudScript hud, MouseLook look, ErrorScreenHandler errors)
		{
			GameObject end = Make.Obj("LevelWinFail", root, false);
			hud.levelFailComplete = end;
			LevelWinFail result = end.AddComponent<LevelWinFail>();
			result.ControlScript = look;
			result.errorScreen = errors;
			result.HudItems = hud.hudItems;
			result.GameItems = hud.gameItems;
			Make.Fill(result, end, "MainScreen", "BottomArea", "loadingScreen", "innerScreen", "BiteMark", "BloodShed", "_leaderboard",
				"retryOnlyDialouge", "MissionCash", "HeadShotCash", "Menu", "-bgscreenWin", "-bgscreenFail", "-EnergyAnimation");
			// The server answer moves the loading screen out; it is up until then.
			result.loadingScreen.transform.localPosition = Make.Shown;
			Make.Fill(result, result.loadingScreen.gameObject, "connectingScreenTxt");
			Make.Fill(result, result.EnergyAnimation, "EnergyText");
			GameObject main = result.MainScreen.gameObject;
			// AnimateStats reads these texts back as integers; SetValues writes all but WingShots.
			Make.Fill(result, main, "CashReward=0", "HeadShots=0", "WingShots=0", "TotalReward=0", "Message", "totalKP", "earnedKP",
				"WinTitle", "LoseTitle");
			Make.Fill(result, result.BottomArea.gameObject, "MenuButton", "MoreGamesButton", "NextButton");
			Make.Fill(hud, main, "WinMsg", "FailMsg", "failReasonText", "successText");
			result.WinContextComponents = new Transform[] { hud.WinMsg.transform, hud.successText.transform };
			result.FailContextComponents = new Transform[] { hud.FailMsg.transform, hud.failReasonText.transform };

			GameplaySpecialOfferUIHandler offer = Make.Add<GameplaySpecialOfferUIHandler>("SpecialOffer", root);
			Make.Fill(offer, main, "-offerWidget");
			Make.Fill(offer, offer.offerWidget, "gunNameText", "originalPriceText", "discountedPriceText", "discountText");
			Make.Fill(offer, root, "-tryGunPanel");

			RewardedVideoUIController doubleCash = Make.Add<RewardedVideoUIController>("DoubleCashButton", main);
			doubleCash.controller = UnityEngine.Object.FindObjectOfType<RewardedVideoController>();
			// The label is the button's part that hides while no video is loaded; the not-available
			// message sits beside the button.
			Make.Fill(doubleCash, doubleCash.gameObject, "ShowAdButtonText");
			Make.Fill(doubleCash, main, "-RewardedVideoTitleText");
		}

		/// <summary>
		/// The mission texts the scene holds. HudScript and MouseLook replace them with the
		/// selected level's texts after mission 3 and in DLC levels.
		/// </summary>
		static void Texts(string scene, HudScript hud, MouseLook look)
		{
			LevelData level = null;
			if (scene.StartsWith("Level"))
				level = LevelDataLoader.Instance.getLevelData(1, int.Parse(scene.Substring(5)));
			else if (scene.StartsWith("Boss"))
				level = LevelDataLoader.Instance.getLevelData("Boss", int.Parse(scene.Substring(4)) - 1);
			if (level == null)
			{
				hud.missionTitle.text = scene;
				return;
			}
			hud.missionTitle.text = level.MissionTitle;
			hud.Objective.text = level.Objective;
			hud.Target.text = level.Target;
			hud.Intel.text = level.Intel;
			hud.WinMsg.text = level.WinMessage;
			hud.FailMsg.text = level.FailMessage;
			look.d2txt.text = level.Level_Message;
		}

		static void BuildSpawns(string scene, HudScript hud, PlayerScript player)
		{
			EnemySpawnManager spawner = Make.Add<EnemySpawnManager>("EnemySpawnManager");
			hud.spawnManager = spawner;
			spawner.hud = hud;
			spawner.player = player;
			spawner.LevelCompleteFailPrefab = hud.levelFailComplete;
			spawner.levelCompleteOrBossShowDelay = 2f;

			int sets = Levels.PositionSets();
			spawner.SADlevelPositionData = Make.Many(sets, i => PositionSet("SAD" + i, i, false));
			spawner.PABlevelPositionData = Make.Many(sets, i => PositionSet("PAB" + i, i, true));

			bool boss = scene.StartsWith("Boss");
			spawner.simpleSoldierPrefab = Enemy<EnemySoldierScript>("Soldier", new Vector3(1f, 3f, 1f), true, boss);
			spawner.commandoPrefab = Enemy<EnemyCommandoScript>("Commando", new Vector3(1f, 3f, 1f), true, boss);
			spawner.humVPrefab = Enemy<EnemyHUMVScript>("HUMV", new Vector3(3f, 2.5f, 5f), false, false);
			spawner.tankPrefab = Enemy<EnemyTankScript>("Tank", new Vector3(4f, 3f, 7f), false, false);
			spawner.helicopterPrefab = Enemy<EnemyCopterScript>("Copter", new Vector3(4f, 3f, 10f), false, false);
		}

		/// <summary>
		/// One level position: soldier, tank and copter points ahead of the player, set k a little
		/// further than set k-1. StandAndDeliver uses the parents' children; PointAtoB ones run
		/// across the view from "Start" (s0..) to "Exit" (e0..).
		/// </summary>
		static LevelPositionData PositionSet(string name, int k, bool pointAtoB)
		{
			LevelPositionData data = Make.Add<LevelPositionData>(name);
			float z = 40f + 5f * k;
			data.SoldierSpawnPointParent = Points("SoldierPoints", data.gameObject, pointAtoB, 0f, z, 3);
			data.TankSpawnPointParent = Points("TankPoints", data.gameObject, pointAtoB, 0f, z + 30f, 2);
			data.CopterSpawnPointParent = Points("CopterPoints", data.gameObject, pointAtoB, 25f, z + 40f, 2);
			return data;
		}

		static GameObject Points(string name, GameObject parent, bool pointAtoB, float y, float z, int count)
		{
			GameObject points = Make.Obj(name, parent);
			if (!pointAtoB)
			{
				for (int i = 0; i < count; i++)
					Make.Obj("p" + i, points, new Vector3(8f * (i - (count - 1) / 2f), y, z));
				return points;
			}
			GameObject start = Make.Obj("Start", points);
			GameObject exit = Make.Obj("Exit", points);
			for (int i = 0; i < count; i++)
			{
				Make.Obj("s" + i, start, new Vector3(-30f, y, z + 6f * i));
				Make.Obj("e" + i, exit, new Vector3(30f, y, z + 6f * i));
			}
			return points;
		}

		/// <summary>
		/// An enemy prefab, parked inactive: a kinematic Rigidbody root tagged "enemy" with the
		/// enemy script, a body box and a "Head" box above it, and the kill-shot camera's look
		/// target. Soldiers also animate and carry their footsteps.
		/// </summary>
		static T Enemy<T>(string name, Vector3 body, bool soldier, bool boss) where T : EnemyScript
		{
			GameObject root = Make.Obj(name + "Prefab", null, false);
			root.tag = "enemy";
			root.AddComponent<Rigidbody>().isKinematic = true;
			T enemy = root.AddComponent<T>();
			if (soldier)
			{
				root.AddComponent<Animator>();
				root.AddComponent<SoldierAnimScript>();
				root.AddComponent<AudioSource>();
			}
			if (boss)
				root.AddComponent<BossBehaviour>();
			Make.Obj("Body", root, new Vector3(0f, body.y / 2f, 0f)).AddComponent<BoxCollider>().size = body;
			float head = soldier ? 0.6f : 1.2f;
			Make.Obj("Head", root, new Vector3(0f, body.y + head / 2f, 0f)).AddComponent<BoxCollider>().size = new Vector3(head, head, head);
			Make.Add<DummyScript>("LookTarget", root).transform.localPosition = new Vector3(0f, body.y, 0f);
			return enemy;
		}

		static void BuildPools()
		{
			PoolHandler pools = Make.Add<PoolHandler>("PoolHandler");
			// MouseLook instantiates these two itself: active under a parked parent, so each copy
			// lives (and removes itself) while the prefab does not.
			GameObject prefabs = Make.Obj("EffectPrefabs", null, false);
			pools.bulletExplode = Make.Obj("BulletExplodePrefab", prefabs);
			pools.bulletExplode.AddComponent<DestroyAfterTime>();
			pools.bulletHit = Make.Obj("BulletHitPrefab", prefabs);
			pools.bulletHit.AddComponent<DestroyAfterTime>();
			pools.shellPrefab = Make.Obj("ShellPrefab", null, false).transform;
			pools.fireEffectPrefabs = Make.Many(4, i => Make.Obj("FireEffectPrefab" + i, null, false).transform);
			pools.splatPrefab = Make.Add<BloodSplatScript>("BloodSplatPrefab", null, false);
		}
	}
}
