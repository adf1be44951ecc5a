using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	/// <summary>
	/// What a splash scene would hold: the objects that live through every scene. Each keeps itself
	/// with DontDestroyOnLoad as its own code does (in Awake or in Start).
	/// </summary>
	static class Persistent
	{
		public static void Create()
		{
			// The SingeltonBase managers first, so that no Awake below makes a blank one.
			Keep<GAManager>();
			Keep<LevelInfoManager>();
			Keep<LeaderBoardManager>();
			Keep<SmartDiscountManager>();
			Keep<TapdaqManager>();
			Keep<NORRELIATapdaqHandler>(handler =>
			{
				handler.mainMenuCPObject = Make.Obj("MainMenuCrossPromotion", handler.gameObject, false);
				handler.mainMenuImage = handler.mainMenuCPObject.AddComponent<Image>();
				handler.levelEndCPObject = Make.Obj("LevelEndCrossPromotion", handler.gameObject, false);
				handler.levelEndImage = handler.levelEndCPObject.AddComponent<Image>();
			});

			// The asset bundles: one download entry per bundle name. The episode download holds
			// the craft environment and the first three DLC levels; later levels come on demand.
			Keep<BundleLoaderManager>(loader =>
			{
				loader.URL_PATH = BundleUrl();
				loader.AssetbundleDownloadData = new List<mAssetbundleNames>();
				foreach (mAssetbundleNames.AssetBundleName bundle in Enum.GetValues(typeof(mAssetbundleNames.AssetBundleName)))
				{
					loader.AssetbundleDownloadData.Add(new mAssetbundleNames
					{
						asset_Bundle_Name = bundle,
						assetName = new List<string> { mAssetbundleNames.GetAssetBundleNameS(bundle) },
						assetType = mAssetbundleNames.AssetType.GameObject,
						dataSize = bundle == mAssetbundleNames.AssetBundleName.Env_Craft ? 20f : 5f
					});
				}
			});
			Keep<DLC_Status_Loader>(status => status.ListOfDownLoadAbleAssets = new[]
			{
				mAssetbundleNames.AssetBundleName.Env_Craft, mAssetbundleNames.AssetBundleName.Level0_craft,
				mAssetbundleNames.AssetBundleName.Level1_craft, mAssetbundleNames.AssetBundleName.Level2_craft
			});

			// One source per SoundManager.Sound.
			Keep<SoundManager>(sound => sound.sources = Make.Many(Enum.GetValues(typeof(SoundManager.Sound)).Length,
				i => Make.Add<AudioSource>(((SoundManager.Sound)i).ToString(), sound.gameObject)));

			// The one environment: the regular (USM) world. The craft world comes from its bundle.
			EnvironmentManager environment = Keep<EnvironmentManager>(env => env.USM_Env = Make.Obj("USM_Env", env.gameObject));
			Keep<EnvironmentLoadingManager>(loading => loading._Environment = environment);

			Keep<InAppHandler>();
			Keep<RewardedVideoController>();
			Keep<UpsightAdmanager>();
		}

		/// <summary>
		/// The bundle server: BUNDLE_URL, or the AssetBundles folder beside the program.
		/// </summary>
		static string BundleUrl()
		{
			string url = Environment.GetEnvironmentVariable("BUNDLE_URL");
			if (!string.IsNullOrEmpty(url))
				return url;
			return new Uri(Path.Combine(AppContext.BaseDirectory, "AssetBundles") + Path.DirectorySeparatorChar).AbsoluteUri;
		}

		/// <summary>
		/// A root object carrying T, filled while inactive so that its Awake sees the fields set,
		/// as it would when a scene loads.
		/// </summary>
		static T Keep<T>(Action<T> setup = null) where T : Component
		{
			GameObject go = Make.Obj(typeof(T).Name, null, false);
			T component = go.AddComponent<T>();
			if (setup != null)
				setup(component);
			go.SetActive(true);
			return component;
		}
	}
}
