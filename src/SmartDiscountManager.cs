using System;
using UnityEngine;

/// <summary>
/// The special gun offer, picked in turn from a fixed table of candidates the player does not own
/// yet, and the counters and flags that decide when the offer and the try-gun screen appear. The
/// counters and flags are stored in PlayerPrefs.
/// </summary>
public class SmartDiscountManager : SingeltonBase<SmartDiscountManager>
{
	public class DiscountedGunData
	{
		/// <summary>
		/// 0-based store gun index.
		/// </summary>
		public int GunId;

		/// <summary>
		/// Index into the mission window's gun models.
		/// </summary>
		public int gunModelIndex;

		public string GunName;

		/// <summary>
		/// Prices in coins.
		/// </summary>
		public int OriginalPrice;

		public int DiscountedPrice;

		public int DiscountPercentage;

		/// <summary>
		/// The gem pack to buy when coins fall short.
		/// </summary>
		public string inappString;
	}

	// The candidates: store gun index, name, price in coins and discount percentage. The row is the
	// gun model index.
	private static readonly int[] OfferGunIds = new int[] { 5, 9, 13, 17, 21, 25 };

	private static readonly string[] OfferGunNames = new string[] { "Ranger", "Falcon", "Viper", "Hawk", "Titan", "Phantom" };

	private static readonly int[] OfferPrices = new int[] { 60, 90, 120, 160, 200, 250 };

	private static readonly int[] OfferDiscounts = new int[] { 30, 35, 40, 40, 45, 50 };

	private static readonly string[] GemPacks = new string[]
	{
		InAppHandler.InAppID_Coins1, InAppHandler.InAppID_Coins2, InAppHandler.InAppID_Coins3, InAppHandler.InAppID_Coins4,
		InAppHandler.InAppID_Coins5, InAppHandler.InAppID_Coins6, InAppHandler.InAppID_Coins7, InAppHandler.InAppID_Coins8
	};

	private DiscountedGunData runningOffer = new DiscountedGunData();

	/// <summary>
	/// The current offer, never null. When no candidate is left, the last offer stays.
	/// </summary>
	public DiscountedGunData RunningOfferObject
	{
		get
		{
			return runningOffer;
		}
	}

	/// <summary>
	/// 1 while a gun is on offer, 0 when none is.
	/// </summary>
	public int GunFound { get; private set; }

	/// <summary>
	/// How long an offer runs.
	/// </summary>
	public int OfferDays
	{
		get
		{
			return 2;
		}
	}

	public DateTime OfferEndTime
	{
		get
		{
			return new DateTime(long.Parse(PlayerPrefs.GetString("OfferEndTime", DateTime.MinValue.Ticks.ToString())));
		}
		set
		{
			PlayerPrefs.SetString("OfferEndTime", value.Ticks.ToString());
		}
	}

	/// <summary>
	/// The gem tier, 1 to 8, bought last.
	/// </summary>
	public int LastIAPClaimed
	{
		get
		{
			return PlayerPrefs.GetInt("LastIAPClaimed", 0);
		}
		set
		{
			PlayerPrefs.SetInt("LastIAPClaimed", value);
		}
	}

	public int BossFailedTimes
	{
		get
		{
			return PlayerPrefs.GetInt("BossFailedTimes", 0);
		}
		set
		{
			PlayerPrefs.SetInt("BossFailedTimes", value);
		}
	}

	public int LevelFailedTimes
	{
		get
		{
			return PlayerPrefs.GetInt("LevelFailedTimes", 0);
		}
		set
		{
			PlayerPrefs.SetInt("LevelFailedTimes", value);
		}
	}

	public int NormalMissionCompleteTimes
	{
		get
		{
			return PlayerPrefs.GetInt("NormalMissionCompleteTimes", 0);
		}
		set
		{
			PlayerPrefs.SetInt("NormalMissionCompleteTimes", value);
		}
	}

	public int EndlessMissionCompleteTimes
	{
		get
		{
			return PlayerPrefs.GetInt("EndlessMissionCompleteTimes", 0);
		}
		set
		{
			PlayerPrefs.SetInt("EndlessMissionCompleteTimes", value);
		}
	}

	/// <summary>
	/// 1 shows the try-gun screen; 2 once a mission has passed.
	/// </summary>
	public int ShouldShowTryGunScreen
	{
		get
		{
			return PlayerPrefs.GetInt("ShouldShowTryGunScreen", 0);
		}
		set
		{
			PlayerPrefs.SetInt("ShouldShowTryGunScreen", value);
		}
	}

	/// <summary>
	/// 1 while the player tries the offered gun; 2 once that mission is won.
	/// </summary>
	public int TryGunOfferActive
	{
		get
		{
			return PlayerPrefs.GetInt("TryGunOfferActive", 0);
		}
		set
		{
			PlayerPrefs.SetInt("TryGunOfferActive", value);
		}
	}

	public int GunShownInTryOffer
	{
		get
		{
			return PlayerPrefs.GetInt("GunShownInTryOffer", 0);
		}
		set
		{
			PlayerPrefs.SetInt("GunShownInTryOffer", value);
		}
	}

	// The table row of the running offer.
	private int OfferRow
	{
		get
		{
			return PlayerPrefs.GetInt("OfferRow", 0);
		}
		set
		{
			PlayerPrefs.SetInt("OfferRow", value);
		}
	}

	public override void Awake()
	{
		base.Awake();
		if (Instance != this)
		{
			return;
		}
		SetOfferFrom(OfferRow);
	}

	/// <summary>
	/// Moves the offer on to the next candidate the player does not own.
	/// </summary>
	public void CalculateDiscountForCurrentGun()
	{
		SetOfferFrom(OfferRow + 1);
	}

	public TimeSpan RemainingOfferTime()
	{
		return OfferEndTime - DateTime.Now;
	}

	private void SetOfferFrom(int firstRow)
	{
		for (int i = 0; i < OfferGunIds.Length; i++)
		{
			int row = (firstRow + i) % OfferGunIds.Length;
			if (Constants.getIsGunUnLocked(OfferGunIds[row]))
			{
				continue;
			}
			OfferRow = row;
			runningOffer = new DiscountedGunData();
			runningOffer.GunId = OfferGunIds[row];
			runningOffer.gunModelIndex = row;
			runningOffer.GunName = OfferGunNames[row];
			runningOffer.OriginalPrice = OfferPrices[row];
			runningOffer.DiscountPercentage = OfferDiscounts[row];
			runningOffer.DiscountedPrice = OfferPrices[row] * (100 - OfferDiscounts[row]) / 100;
			runningOffer.inappString = GemPacks[Math.Clamp(LastIAPClaimed, 1, 8) - 1];
			GunFound = 1;
			return;
		}
		GunFound = 0;
	}
}
