// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }

		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		// Loads happen at the end of the frame.
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name), false); }

		public static void LoadLevel(int index) { Engine.RequestLoad(index, false); }

		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(Engine.SceneIndex(levelName), false); }

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Engine.RequestLoad(Engine.SceneIndex(levelName), true); }

		public static void Quit()
		{
			Engine.Broadcast("OnApplicationQuit", Engine.NoArg);
			Engine.quitRequested = true;
		}

		/// <summary>
		/// Only logs the URL here; Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }

		public static int height { get { return 720; } }
	}

	public static class Time
	{
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance(float delta)
		{
			unscaledDeltaTime = delta;
			deltaTime = delta * scale;
			time += deltaTime;
			realtimeSinceStartup += delta;
		}

		internal static void Reset()
		{
			scale = 1f;
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	// A pressed key is down during the next frame and up during the frame after.
	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void Press(KeyCode key) { pressed.Add(key); }

		internal static void BeginFrame()
		{
			up = down;
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			pressed.Clear();
			down.Clear();
			up.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.Out.WriteLine(message is null ? "Null" : message.ToString());
			System.Console.Out.Flush();
		}

		public static void LogError(object message)
		{
			System.Console.Error.WriteLine(message is null ? "Null" : message.ToString());
			System.Console.Error.Flush();
		}
	}

	public static class Resources
	{
		// Reads Resources/<path>.json, .txt or .bytes beside the calling assembly, the entry assembly or the app.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Load<T>(string path) where T : Object
		{
			// Only TextAsset, or a type it converts to, can load here; Unity's Resources.Load also
			// loads prefabs, textures and other assets.
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
			Assembly entry = Assembly.GetEntryAssembly();
			string[] dirs =
			{
				Path.GetDirectoryName(Assembly.GetCallingAssembly().Location),
				entry is null ? null : Path.GetDirectoryName(entry.Location),
				System.AppContext.BaseDirectory
			};
			foreach (string dir in dirs)
			{
				if (string.IsNullOrEmpty(dir)) continue;
				foreach (string ext in new[] { ".json", ".txt", ".bytes" })
				{
					string file = Path.Combine(dir, "Resources", path + ext);
					if (!File.Exists(file)) continue;
					TextAsset asset = new TextAsset(File.ReadAllText(file));
					asset.name = Path.GetFileName(path);
					return (T)(Object)asset;
				}
			}
			return null;
		}
	}

	// The cache of downloaded bundles; the AssetBundles stand-in adds to it.
	public static class Caching
	{
		static readonly HashSet<string> cached = new HashSet<string>();

		public static bool CleanCache()
		{
			cached.Clear();
			return true;
		}

		public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "#" + version); }

		internal static void Add(string url, int version) { cached.Add(url + "#" + version); }

		internal static void Reset() { cached.Clear(); }
	}
}
