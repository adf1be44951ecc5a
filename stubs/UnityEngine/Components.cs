// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	// A box in its transform's space; Physics.Raycast hits it.
	public class BoxCollider : Collider
	{
		internal Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public enum ForceMode
	{
		Impulse = 1
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
		public bool isKinematic { get; set; }

		// No simulation: a force changes nothing.
		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public class CharacterJoint : Component
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Always an empty array here; Unity returns the materials the renderer uses.
		/// </summary>
		public Material[] materials { get; } = new Material[0];
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class ParticleEmitter : Component
	{
	}

	// Plays nothing; keeps its state.
	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class AudioClip : Object
	{
		internal AudioClip() { }
	}

	public enum AnimatorUpdateMode
	{
		Normal = 0,
		UnscaledTime = 2
	}

	// Records its parameters and triggers.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		internal readonly List<string> triggers = new List<string>();

		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

		public void SetInteger(string name, int value) { ints[name] = value; }

		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }

		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class Animation : Behaviour
	{
		internal string lastPlayed;

		/// <summary>
		/// Always returns true here; Unity returns false when there is no animation to play.
		/// </summary>
		public bool Play() { lastPlayed = ""; return true; }

		public bool Play(string animation) { lastPlayed = animation; return true; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public int cullingMask { get; set; } = -1;
		public float farClipPlane { get; set; } = 1000f;
		public float nearClipPlane { get; set; } = 0.3f;
	}

	public class Material : Object
	{
		internal Material() { }

		public Color color { get; set; } = Color.white;
	}

	public class Texture : Object
	{
		internal int w, h;

		internal Texture() { }

		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
	}

	public class Sprite : Object
	{
		internal Texture2D texture;
		internal Rect rect;
		internal Vector2 pivot;

		internal Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public class AsyncOperation
	{
		internal AsyncOperation() { }

		/// <summary>
		/// Internal here, so game scripts cannot read it; Unity's isDone is public.
		/// </summary>
		internal bool isDone { get; set; }
	}

	// A stand-in bundle: every asset it is asked for is a prefab GameObject named after the asset, blank
	// unless the host registered what it holds (Host.RegisterAsset).
	public class AssetBundle : Object
	{
		readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

		internal AssetBundle(string name) { this.name = name; }

		public AssetBundleRequest LoadAssetAsync(string name, System.Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest();
			request.isDone = true;
			if (type is null || type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject asset;
				System.Action<GameObject> fill;
				if (!assets.TryGetValue(name, out asset) || asset.destroyed)
				{
					assets[name] = asset = new GameObject(name, true);
					if (Engine.assets.TryGetValue(name, out fill)) fill(asset);
				}
				request.asset = asset;
			}
			return request;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest() { }

		public Object asset { get; internal set; }
	}

	// A download in progress as the AssetBundles stand-in reports it.
	public class WWW
	{
		/// <summary>
		/// The URL is ignored here; Unity's WWW starts downloading it.
		/// </summary>
		public WWW(string url) { }

		public string error { get; internal set; }
		public float progress { get; internal set; }
	}

	[System.AttributeUsage(System.AttributeTargets.Class)]
	public sealed class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class RangeAttribute : System.Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	internal sealed class SerializeField : System.Attribute
	{
	}
}
