using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared game state: the selected level and its texts, per-mission counters and flags, menu
/// navigation flags, the analytics flow strings, and small helpers over coins, cash and XP.
/// </summary>
public class Constants
{
	public enum Android_Scene
	{
		MENU,
		GAMEPLAY,
		STORE,
		LEVELFAILCOMPLETE
	}

	public static Android_Scene Current_Scene = Android_Scene.MENU;

	/// <summary>
	/// The number of DLC levels, bundles level0_craft to level10_craft.
	/// </summary>
	public const int maxDLCLevels = 11;

	/// <summary>
	/// Rewarded videos needed to unlock the episode.
	/// </summary>
	public const int TotalRewardedVideoCount = 3;

	private const string K_SeasonBought = "SeasonBought";

	// The flow strings are fields because callers pass them by ref. They start empty, so a flow
	// string never starts with ":".
	public static string EventFlowString = "";

	public static string EventFlowString2 = "";

	public static string EventTutorialFinish = "";

	public static string EventTutorialString = "Welcome";

	// Level selection. Selected_Level and CURRENT_EPISODE are 1-based. LevelType holds a
	// Sniper3DLevelWindow.LevelType name.
	public static int Selected_Level = 1;

	public static int Special_Selected_Level = 0;

	public static int CURRENT_EPISODE = 1;

	public static bool IsSpecialHunt;

	public static string LevelType = null;

	public static string DLC_target_prefab;

	// The selected level's texts and rewards.
	public static int CashReward;

	public static int Level_XP;

	public static string Level_Message = "";

	public static string MissionTitle = "";

	public static string Objective = "";

	public static string Target = "";

	public static string Intel = "";

	public static string WinMessage = "";

	public static string FailMessage = "";

	public static bool CurrentLevelRequiresSniper;

	// Per-mission counters.
	public static int Bullet_Fired;

	public static int HeadShots;

	public static int WingShots;

	public static int KIll_count_dragons;

	public static int Total_Dragons;

	public static int totalSpawn;

	// Per-mission flags.
	public static bool BeginPressed;

	public static bool DoubleFoldBegin;

	public static bool DontPause;

	public static bool KillShotActive;

	public static bool ZoomPressed;

	public static bool IsFirstBulletFired;

	public static bool IsKilledByPlayer;

	public static bool LevelFail;

	public static bool isGameOver;

	public static bool isDeadByBite;

	public static bool SNIPER_3D_GAMEPLAY_TUTORIAL;

	// Navigation and menu flags.
	public static bool MenuFromPause;

	public static bool StoreFromMenu;

	public static bool LevelSwitchFromMenu;

	public static bool isComingFromGameplay;

	public static bool isComingFromTutorial;

	public static bool hasPlayedWithPromo;

	public static bool shouldShowPromoWeapon;

	public static bool shoulShowSuggestionScreen;

	public static bool GotoGunshop;

	public static bool CashSelected;

	public static bool isComingSoon;

	public static bool shouldAnimate;

	public static bool ShouldShowLevelUp;

	public static int ShouldRateUsShow = 0;

	/// <summary>
	/// The key PreferenceManager.upgradeGrenadeGunRate writes under.
	/// </summary>
	public static string currentSelectedGunRate = "GrenadeGunRate";

	public static WeaponInfo discountedWeaponInfo = null;

	/// <summary>
	/// The store's localised price string per product id.
	/// </summary>
	public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();

	private static GangBO cachedServerData;

	/// <summary>
	/// The player's kill points and XP, seeded from the stored values on first use.
	/// </summary>
	public static GangBO CachedServerData_GangBO
	{
		get
		{
			if (cachedServerData == null)
			{
				cachedServerData = new GangBO();
				cachedServerData.experiencePoints = PreferenceManager.getXP();
				cachedServerData.killPoints = ServerPreference.GetKillPoints();
			}
			return cachedServerData;
		}
	}

	/// <summary>
	/// Whether the episode is owned, bought or unlocked through rewarded videos.
	/// </summary>
	public static bool SeasonBought
	{
		get
		{
			return PlayerPrefs.GetInt(K_SeasonBought, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(K_SeasonBought, value ? 1 : 0);
		}
	}

	public static int getPlayerCoins()
	{
		return PlayerPrefs.GetInt("PlayerCoins", PreferenceManager.BASE_COINS);
	}

	public static void decrementPlayerCoins(int amount)
	{
		PlayerPrefs.SetInt("PlayerCoins", getPlayerCoins() - amount);
	}

	public static int getPlayerCash()
	{
		return PlayerPrefs.GetInt("PlayerCash", PreferenceManager.BASE_CASH);
	}

	public static int getPlayerXp()
	{
		return CachedServerData_GangBO.experiencePoints;
	}

	public static int getLevelCash()
	{
		return CashReward;
	}

	/// <summary>
	/// The kills of the mission in progress.
	/// </summary>
	public static int getLevelKP()
	{
		return KIll_count_dragons;
	}

	/// <summary>
	/// gunId is the 0-based store index; the store writes 0 under "GunLocked" when it sells a gun.
	/// </summary>
	public static bool getIsGunUnLocked(int gunId)
	{
		return PlayerPrefs.GetInt("GunLocked" + gunId, 1) == 0;
	}

	/// <summary>
	/// The scene's AudioSource on the object with that name, or null.
	/// </summary>
	public static AudioSource getAudioFromContainer(string name)
	{
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
		{
			if (source.name == name)
			{
				return source;
			}
		}
		return null;
	}

	// Wraps into -180..180 first: MouseLook re-reads its pitch as -localEulerAngles.x (0..360).
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -180f)
		{
			angle += 360f;
		}
		if (angle > 180f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}

	/// <summary>
	/// Breaks the text between words so no line is longer than maxLineLength. A longer word stays
	/// whole on its own line.
	/// </summary>
	public static string ResolveTextSize(string text, int maxLineLength)
	{
		if (text == null)
		{
			return "";
		}
		StringBuilder result = new StringBuilder();
		int lineLength = 0;
		foreach (string word in text.Split(' '))
		{
			if (lineLength > 0 && lineLength + 1 + word.Length > maxLineLength)
			{
				result.Append('\n');
				lineLength = 0;
			}
			else if (lineLength > 0)
			{
				result.Append(' ');
				lineLength++;
			}
			result.Append(word);
			lineLength += word.Length;
		}
		return result.ToString();
	}

	/// <summary>
	/// Counts the text from one whole number to another over duration seconds, on host. It ends on
	/// exactly the integer of to, so the text can be read back as a number.
	/// </summary>
	public static void AnimateText(MonoBehaviour host, TextMesh text, float from, float to, float duration)
	{
		host.StartCoroutine(CountText(text, from, to, duration));
	}

	private static IEnumerator CountText(TextMesh text, float from, float to, float duration)
	{
		float elapsed = 0f;
		while (elapsed < duration)
		{
			text.text = ((int)Mathf.Lerp(from, to, elapsed / duration)).ToString();
			yield return null;
			elapsed += Time.deltaTime;
		}
		text.text = ((int)to).ToString();
	}

	public static void LogGAEvent(string eventName)
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent(eventName);
	}

	public static void AppendAndLog(ref string target, string suffix)
	{
		target += suffix;
		LogGAEvent(target);
	}

	/// <summary>
	/// Appends and logs only when target already contains mustContain.
	/// </summary>
	public static void AppendIfContainsAndLog(ref string target, string suffix, string mustContain)
	{
		if (target.Contains(mustContain))
		{
			target += suffix;
			LogGAEvent(target);
		}
	}

	public static void ReportEventFlowString()
	{
		LogGAEvent(EventFlowString);
	}

	/// <summary>
	/// Clears the per-mission state and counters, and the level state in LMC except the level
	/// data. What callers read after calling this (LevelFail, the navigation flags, the selection
	/// and the flow strings) is left alone.
	/// </summary>
	public static void reset()
	{
		Bullet_Fired = 0;
		IsFirstBulletFired = false;
		IsKilledByPlayer = false;
		KillShotActive = false;
		ZoomPressed = false;
		BeginPressed = false;
		DontPause = false;
		isDeadByBite = false;
		totalSpawn = 0;
		Total_Dragons = KIll_count_dragons = WingShots = HeadShots = 0;
		LMC.gameplayOver = false;
		LMC.g_enemiesEscaped = 0;
		LMC.totalEnemyUnitsInScene = 0;
	}
}
