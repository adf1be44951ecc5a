// Stand-in for the AssetBundle Manager plug-in (as this game modified it), written for this game's scripts: a plain bundle server and cache.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// Nothing is fetched from the server URL. A bundle not yet in Unity's cache "downloads" over a
	/// few frames, with download.progress rising from 0 to 1; it is then put in the cache and its hash
	/// is stored in PlayerPrefs under the bundle's name. A loaded bundle gives a prefab GameObject for
	/// any asset name: what the host registered for it (Host.RegisterAsset), else blank.
	/// </summary>
	public static class AssetBundleManager
	{
		const int DownloadFrames = 15;

		static string sourceUrl = "";
		static readonly Dictionary<string, LoadedAssetBundle> loadedBundles = new Dictionary<string, LoadedAssetBundle>();

		// The download of the latest request.
		public static WWW download { get; private set; }

		public static void SetDevelopmentAssetBundleServer()
		{
			Debug.Log("AssetBundleManager: development server");
		}

		public static void SetSourceAssetBundleURL(string absolutePath)
		{
			sourceUrl = absolutePath;
			Debug.Log("AssetBundleManager: source URL " + absolutePath);
		}

		/// <summary>
		/// Completes on the next frame. It starts with no bundle loaded.
		/// </summary>
		public static AssetBundleLoadOperation Initialize()
		{
			loadedBundles.Clear();
			AssetBundleLoadOperation operation = new AssetBundleLoadOperation();
			Later(() => operation.Complete(null));
			return operation;
		}

		public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
		{
			error = null;
			LoadedAssetBundle bundle;
			loadedBundles.TryGetValue(assetBundleName, out bundle);
			return bundle;
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			AssetBundleLoadAssetOperation operation = new AssetBundleLoadAssetOperation(assetName, type);
			Load(assetBundleName, operation);
			return operation;
		}

		/// <summary>
		/// Loads the bundle only: the game opens the level itself once the bundle is loaded.
		/// </summary>
		public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
		{
			AssetBundleLoadOperation operation = new AssetBundleLoadOperation();
			Load(assetBundleName, operation);
			return operation;
		}

		static void Load(string assetBundleName, AssetBundleLoadOperation operation)
		{
			string hash = Hash(assetBundleName);
			WWW www = new WWW(sourceUrl + assetBundleName);
			download = www;
			if (loadedBundles.ContainsKey(assetBundleName) || Caching.IsVersionCached(hash, 0))
			{
				www.progress = 1f;
				Later(() => Finish(assetBundleName, hash, operation));
			}
			else
			{
				Later(() => Download(assetBundleName, hash, www, operation, 1));
			}
		}

		static void Download(string assetBundleName, string hash, WWW www, AssetBundleLoadOperation operation, int frame)
		{
			www.progress = (float)frame / DownloadFrames;
			if (frame < DownloadFrames)
			{
				Later(() => Download(assetBundleName, hash, www, operation, frame + 1));
				return;
			}
			Caching.Add(hash, 0);
			Finish(assetBundleName, hash, operation);
		}

		static void Finish(string assetBundleName, string hash, AssetBundleLoadOperation operation)
		{
			PlayerPrefs.SetString(assetBundleName, hash);
			LoadedAssetBundle bundle;
			if (!loadedBundles.TryGetValue(assetBundleName, out bundle))
			{
				bundle = new LoadedAssetBundle(new AssetBundle(assetBundleName));
				loadedBundles[assetBundleName] = bundle;
			}
			operation.Complete(bundle);
		}

		// A stable hash of the name, in the form of a bundle hash.
		static string Hash(string assetBundleName)
		{
			return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(assetBundleName))).ToLowerInvariant();
		}

		static void Later(Action action)
		{
			LeanTween.delayedCall(0f, action).setUseEstimatedTime(true);
		}
	}

	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;

		internal LoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
		}
	}

	/// <summary>
	/// A request; as an IEnumerator it runs until the request is done.
	/// </summary>
	public class AssetBundleLoadOperation : IEnumerator
	{
		internal LoadedAssetBundle bundle;
		bool done;

		internal AssetBundleLoadOperation()
		{
		}

		public bool IsDone()
		{
			return done;
		}

		internal void Complete(LoadedAssetBundle bundle)
		{
			this.bundle = bundle;
			done = true;
		}

		public object Current { get { return null; } }

		public bool MoveNext()
		{
			return !IsDone();
		}

		public void Reset()
		{
		}
	}

	public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		readonly string assetName;
		readonly Type type;

		internal AssetBundleLoadAssetOperation(string assetName, Type type)
		{
			this.assetName = assetName;
			this.type = type;
		}

		/// <summary>
		/// The asset once the bundle is loaded, else null.
		/// </summary>
		public T GetAsset<T>() where T : UnityEngine.Object
		{
			if (bundle == null)
				return null;
			return bundle.m_AssetBundle.LoadAssetAsync(assetName, type).asset as T;
		}
	}
}
