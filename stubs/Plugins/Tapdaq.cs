// Stand-in for the Tapdaq ad SDK (plug-in), written for this game's scripts: it serves blank cross-promotion images.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Initialise raises OnConfigLoaded, and LoadCrossPromotion raises OnAdAvailable for its type, each
/// on a later frame. A type's ad can be had once it was loaded; clicks and closes only log.
/// </summary>
public class Tapdaq
{
	static Tapdaq instance;

	readonly HashSet<AdTypes> loaded = new HashSet<AdTypes>();

	public static Tapdaq Instance
	{
		get
		{
			if (instance == null)
				instance = new Tapdaq();
			return instance;
		}
	}

	public event Action<AdTypes> OnAdAvailable;
	public event Action OnConfigLoaded;

	public class TDVideoReward
	{
		public int RewardAmount { get; }
	}

	public void Initialise(bool enabled, bool testMode, string applicationId, string clientKey, string htmlClientKey)
	{
		Debug.Log("Tapdaq: Initialise");
		// A new session: nothing is loaded yet.
		loaded.Clear();
		Later(delegate
		{
			if (OnConfigLoaded != null)
				OnConfigLoaded();
		});
	}

	public void LoadCrossPromotion(AdTypes type)
	{
		Debug.Log("Tapdaq: LoadCrossPromotion " + type);
		Later(delegate
		{
			loaded.Add(type);
			if (OnAdAvailable != null)
				OnAdAvailable(type);
		});
	}

	public void LoadCrossPromotion(AdTypes type, TDImageScaleTypeMedium size)
	{
		LoadCrossPromotion(type);
	}

	// The large ad fills the screen.
	public TDCrossPromotionResult GetCrossPromotionAd(AdTypes type, string tag)
	{
		return Result(type, Screen.width, Screen.height);
	}

	public TDCrossPromotionResult GetCrossPromotionAd(AdTypes type, TDImageScaleTypeMedium size, string tag)
	{
		return Result(type, size.width, size.height);
	}

	public void CrossPromotionDidClick(string htmlClientKey, AdTypes type)
	{
		Debug.Log("Tapdaq: cross promotion clicked " + type);
	}

	public void CrossPromotionDidClose(string htmlClientKey, AdTypes type)
	{
		Debug.Log("Tapdaq: cross promotion closed " + type);
	}

	TDCrossPromotionResult Result(AdTypes type, int width, int height)
	{
		if (!loaded.Contains(type))
			return null;
		return new TDCrossPromotionResult(new Texture2D(width, height));
	}

	static void Later(Action action)
	{
		LeanTween.delayedCall(0f, action).setUseEstimatedTime(true);
	}
}

public class TDImageScaleTypeMedium
{
	internal readonly int width, height;

	public TDImageScaleTypeMedium(int width, int height)
	{
		this.width = width;
		this.height = height;
	}
}

public class TDCrossPromotionResult
{
	internal TDCrossPromotionResult(Texture2D texture)
	{
		Texture = texture;
	}

	public Texture2D Texture { get; private set; }
}
