// Stand-in for the Unity engine, written for this game's scripts.
// The host API: what the start (play/) and the tests use to drive the engine; game code never calls it.
using System.Collections.Generic;

namespace UnityEngine.Hosting
{
	public static class Host
	{
		// Build order = registration order (the index for Application.LoadLevel(int)).
		public static void RegisterScene(string name, System.Action build) { Engine.RegisterScene(name, build); }

		// What a bundle's asset of that name holds: fill runs on each asset GameObject a bundle makes.
		public static void RegisterAsset(string name, System.Action<GameObject> fill) { Engine.assets[name] = fill; }

		// Loads now, as Application.LoadLevel would at the end of a frame.
		public static void LoadScene(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index >= 0) Engine.LoadNow(index, false);
		}

		public static void Step(float deltaTime = 1f / 30f) { Engine.Step(deltaTime); }

		// Steps frames until that much unscaled time has passed.
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0f; t < seconds - deltaTime * 0.001f; t += deltaTime) Engine.Step(deltaTime);
		}

		// GetKeyDown is true during the next frame, GetKeyUp during the frame after.
		public static void PressKey(KeyCode key) { Input.Press(key); }

		public static void DeliverTrigger(GameObject target, Collider other)
		{
			if (!target.activeInHierarchy) return;
			foreach (Component c in target.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b is not null && !b.destroyed) Engine.Call(b, "OnTriggerEnter", other);
			}
		}

		// SendMessage with an optional argument; false when nothing received it.
		public static bool Send(GameObject target, string method, object arg = null)
		{
			return Engine.SendMessage(target, method, arg ?? Engine.NoArg);
		}

		public static void SendApplicationPause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }

		// Destroys everything (OnDisable and OnDestroy are sent), forgets the scenes, restarts the random
		// sequence and leaves the engine as new.
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Clear();
			Caching.Reset();
			Social.Reset();
			Advertisements.Advertisement.Reset();
			LayerMask.Reset();
			Random.Reset();
		}

		public static bool QuitRequested { get { return Engine.quitRequested; } }

		// Every live object (loaded scenes and DontDestroyOnLoad), inactive ones included.
		public static IEnumerable<GameObject> AllObjects() { return Engine.objects.ToArray(); }

		// A live GameObject with that name, active ones first.
		public static GameObject Find(string name)
		{
			GameObject inactive = null;
			foreach (GameObject go in Engine.objects)
			{
				if (go.name != name) continue;
				if (go.activeInHierarchy) return go;
				if (inactive is null) inactive = go;
			}
			return inactive;
		}

		// The first live component whose type name matches, on active objects first.
		public static Component FindComponent(string typeName)
		{
			Component inactive = null;
			foreach (GameObject go in Engine.objects)
			{
				foreach (Component c in go.components)
				{
					if (c.GetType().Name != typeName && c.GetType().FullName != typeName) continue;
					if (go.activeInHierarchy) return c;
					if (inactive is null) inactive = c;
				}
			}
			return inactive;
		}
	}
}
