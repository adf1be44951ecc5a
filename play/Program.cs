using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace Play
{
	/// <summary>
	/// The start: does the Unity host's part. It registers the scenes, creates the persistent
	/// objects, loads "Menu", then runs frames of 1/30 s as the typed commands say.
	/// </summary>
	static class Program
	{
		const float Frame = 1f / 30f;
		// After send, key and drag the host runs this long, so a tap's tweens and callbacks settle.
		const float Settle = 1f;
		const int DragFrames = 30;
		const string Usage = "commands: send OBJECT METHOD [ARG] | key KEYCODE | drag DX DY [FRAMES] | wait SECONDS | show | quit";

		static int Main()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			// The player's progress survives between runs.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")))
			{
				string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(home, ".sniper_playerprefs.json"));
			}

			Boot();

			string line;
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0)
					continue;
				Console.WriteLine("> " + line);
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words[0] == "quit")
					break;
				try
				{
					Run(words);
				}
				catch (Exception e)
				{
					Console.WriteLine("! " + e);
				}
			}
			if (!Host.QuitRequested)
				Application.Quit();
			return 0;
		}

		/// <summary>
		/// Registers the scenes, creates the persistent objects and loads "Menu".
		/// </summary>
		internal static void Boot()
		{
			Host.RegisterScene("Menu", MenuScene.Build);
			Host.RegisterScene("LoadingScene", MenuScene.BuildLoading);
			for (int i = 0; i < LevelInfoManager.MissionCount; i++)
				Gameplay("Level" + i);
			for (int i = 1; i <= 5; i++)
				Gameplay("Boss" + i);
			Gameplay("Endless");
			Gameplay("DLC_Level");
			// The downloaded craft environment keeps itself across scene loads.
			Host.RegisterAsset(mAssetbundleNames.GetAssetBundleNameS(mAssetbundleNames.AssetBundleName.Env_Craft), env => env.AddComponent<DonotDestroy>());

			Persistent.Create();
			// One frame runs their Start; those that keep themselves there do so before the load.
			Host.Step(Frame);
			Host.LoadScene("Menu");
			Host.Run(Settle, Frame);
		}

		static void Gameplay(string scene)
		{
			Host.RegisterScene(scene, () => GameplayScene.Build(scene));
		}

		internal static void Run(string[] words)
		{
			float seconds;
			float dx, dy;
			int frames = DragFrames;
			KeyCode key;
			switch (words[0])
			{
				case "send" when words.Length == 3 || words.Length == 4:
					Send(words[1], words[2], words.Length == 4 ? words[3] : null);
					Host.Run(Settle, Frame);
					return;
				case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out key) && !int.TryParse(words[1], out _):
					Host.PressKey(key);
					Host.Run(Settle, Frame);
					return;
				case "drag" when (words.Length == 3 || words.Length == 4) && Number(words[1], out dx) && Number(words[2], out dy)
						&& (words.Length == 3 || int.TryParse(words[3], out frames) && frames > 0):
					Drag(dx, dy, frames);
					Host.Run(Settle, Frame);
					return;
				case "wait" when words.Length == 2 && Number(words[1], out seconds) && seconds >= 0f:
					Host.Run(seconds, Frame);
					return;
				case "show" when words.Length == 1:
					Show();
					return;
			}
			Console.WriteLine(Usage);
		}

		static bool Number(string word, out float value)
		{
			return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		/// <summary>
		/// What a tapped button does: SendMessage to the object of that name, or else to the object
		/// carrying a component of that type (active ones first, and of the objects of that name the
		/// one on screen). ARG goes as an int when it parses, else as a string.
		/// </summary>
		static void Send(string name, string method, string word)
		{
			GameObject target = null;
			foreach (GameObject go in Host.AllObjects())
			{
				if (go.name == name && go.activeInHierarchy && OnScreen(go.transform))
				{
					target = go;
					break;
				}
			}
			if (target == null)
				target = Host.Find(name);
			if (target == null)
			{
				Component component = Host.FindComponent(name);
				if (component != null)
					target = component.gameObject;
			}
			if (target == null)
			{
				Console.WriteLine("no object or component named " + name);
				return;
			}
			// Nothing on an inactive object can be tapped.
			if (!target.activeInHierarchy)
			{
				Console.WriteLine(target.name + " is not active");
				return;
			}
			object arg = null;
			if (word != null)
			{
				int number;
				arg = int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : (object)word;
			}
			if (!Host.Send(target, method, arg))
				Console.WriteLine("nothing on " + target.name + " received " + method);
		}

		/// <summary>
		/// A touch drag: the finger goes down, then moves DX, DY pixels in total, evenly over the
		/// frames.
		/// </summary>
		internal static void Drag(float dx, float dy, int frames)
		{
			FingerDownDetector.HostFingerDown();
			Vector2 step = new Vector2(dx / frames, dy / frames);
			for (int i = 0; i < frames; i++)
			{
				DragRecognizer.HostDrag(step);
				Host.Step(Frame);
			}
		}

		/// <summary>
		/// The scene, its texts on screen (active, and not in a panel parked at its hidden
		/// position), and in gameplay the view and each live enemy's bearing from it.
		/// </summary>
		static void Show()
		{
			Console.WriteLine("scene " + Application.loadedLevelName);
			foreach (GameObject go in Host.AllObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				TextMesh text = go.GetComponent<TextMesh>();
				if (text != null && OnScreen(go.transform))
					Console.WriteLine("  " + go.name + ": " + text.text.Replace("\n", " / "));
			}

			MouseLook look = UnityEngine.Object.FindObjectOfType<MouseLook>();
			if (look == null)
				return;
			Vector3 forward = look.transform.forward;
			double yaw = Degrees(Math.Atan2(forward.x, forward.z));
			double pitch = Degrees(Math.Asin(Math.Clamp(forward.y, -1f, 1f)));
			Console.WriteLine(string.Format("  view: yaw {0:0.0} pitch {1:0.0} fov {2:0}{3}", yaw, pitch,
				look.GetComponent<Camera>().fieldOfView, look.isZoomed ? " (zoomed)" : ""));
			foreach (EnemyScript enemy in UnityEngine.Object.FindObjectsOfType<EnemyScript>())
			{
				// Aim at the head: the offsets are the turn (+ right) and the raise (+ up) needed.
				Transform head = enemy.transform.FindChild("Head");
				Vector3 to = (head != null ? head.position : enemy.transform.position) - look.transform.position;
				double turn = Degrees(Math.Atan2(to.x, to.z)) - yaw;
				turn -= 360.0 * Math.Round(turn / 360.0);
				double raise = Degrees(Math.Atan2(to.y, Math.Sqrt(to.x * to.x + to.z * to.z))) - pitch;
				Console.WriteLine(string.Format("  {0}: {1:0} m, turn {2:+0.0;-0.0;0.0}, raise {3:+0.0;-0.0;0.0}, health {4:0}{5}{6}", enemy.name,
					to.magnitude, turn, raise, enemy.health, enemy.isCivilian ? ", civilian" : "", enemy.isDead() ? ", dead" : ""));
			}
		}

		static bool OnScreen(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				AnimateTweenUsingPositionArray panel = t.GetComponent<AnimateTweenUsingPositionArray>();
				if (panel != null && panel.positions != null && panel.positions.Length > 1
					&& Vector3.Distance(t.localPosition, panel.positions[1]) < 0.01f)
					return false;
			}
			return true;
		}

		static double Degrees(double radians)
		{
			return radians * 180.0 / Math.PI;
		}
	}
}
