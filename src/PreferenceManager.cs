/*
 * Persists player progress, weapon stats, settings and one-off flags in Unity's PlayerPrefs
 * through static methods. Each value sits under a fixed key, or under a key prefix followed by a
 * gun index or level number, and a default is returned until the key is first written. Upgrade
 * methods pair the matching getter and setter in a read-modify-write; some are gated by
 * STATCONSTANTS maxima or by a level counter cap of 10. The player's level is derived from the XP
 * total through an ascending threshold table, which is extrapolated beyond its end. Gun selection
 * also depends on the loaded scene and the SmartDiscountManager singleton, so its result is not
 * only what was stored.
 */
using System;
using System.Globalization;
using UnityEngine;

public class PreferenceManager
{
	public const int RATE_US_COINS = 30;

	/// <summary>
	/// Static and not readonly: the HasRatedUs property reads this field on every access, so
	/// assigning it elsewhere changes which key the property uses.
	/// </summary>
	public static string Has_Rated_Us = "Has_Rated_Us";

	/// <summary>
	/// These K_ key names mirror string literals written directly in the accessors below, which do
	/// not use the constants. Changing a constant's value does not move any stored data; the
	/// literal in each method has to change as well.
	/// </summary>
	private const string K_XP = "experience";

	private const string K_XP_Prev_Max = "experiencePrevAfter99";

	private const string K_XP_LEVEL = "experienceLEVEL";

	private const string K_Level = "Level";

	private const string K_Hunts = "Hunts";

	private const string K_Random_Level = "RandomLevel";

	private const string K_Special_Level = "SpecialLevel";

	private const string K_AirGunRate1 = "AirGunRate1";

	private const string RewardedVideoCount = "RewardedVideoCount";

	private const string K_AirGunRate2 = "AirGunRate2";

	private const string K_AirGunRate3 = "AirGunRate3";

	private const string K_AirGunRate4 = "AirGunRate4";

	private const string K_AirGunRate5 = "AirGunRate5";

	private const string K_AirGunCapacity = "AirGunCapacity";

	private const string K_AirGunReloadTime = "AirGunReloadTime";

	private const string K_AirGunZoom = "AirGunZoom";

	private const string K_AirGunStability = "AirGunStability";

	private const string K_AirGunDamage = "AirGunDamage";

	private const string K_AirGunCapacityLevel = "AirGunCapacityLevel";

	private const string K_AirGunZoomLevel = "AirGunZoomLevel";

	private const string K_AirGunStabilityLevel = "AirGunStabilityLevel";

	private const string K_AirGunDamageLevel = "AirGunDamageLevel";

	private const string K_GrenadeGunRate = "GrenadeGunRate";

	private const string K_GrenadeGunAttack = "GrenadeGunAttack";

	private const string K_HeadShot = "HeadShot";

	private const string K_KillShots = "KillShots";

	private const string K_DistanceShot = "DistanceShot";

	private const string K_UnTouchable = "Untouchable";

	private const string K_MinesLevel = "MinesLevel";

	private const string K_Atillary = "AtillaryLevel";

	private const string K_AirStrike = "AirStrikeLevel";

	private const string K_Invisiability = "InvisiabilityLevel";

	private const string K_PlayerCash = "PlayerCash";

	private const string K_PlayerCoins = "PlayerCoins";

	private const string K_PlayerHealth = "PlayerHealth";

	private const string K_PlayerPower = "PlayerPower";

	private const string K_SelectedGun = "SelectedGun";

	private const string K_GunLockStatus = "GunLocked";

	private const string K_GunUpGrading = "GunUpgrading";

	private const string K_GameTutorial = "GameTutorial";

	private const string K_Level3Tutorial = "Level3Tutorial";

	private const string K_Level5Tutorial = "Level5Tutorial";

	private const string K_StoreTutorial = "StoreTutorial";

	private const string FirstTimeRVPromo = "FirstTimeRVPromo";

	public const string Has_LogIn = "Has_LogIn";

	public const string Has_User_Show_Update = "Has_User_Show_Update";

	public const string Has_User_Played_Levels = "Has_User_Played_Levels";

	public const string ADS_REMOVED = "Ads_Removed";

	/// <summary>
	/// The BASE_ values are defaults handed to the PlayerPrefs reads below, so a getter returns its
	/// base value until its key has been written once.
	/// </summary>
	public const int BASE_AIR_GUN_ATTACK_1 = 5;

	public const int BASE_AIR_GUN_ATTACK_2 = 7;

	public const int BASE_AIR_GUN_ATTACK_3 = 10;

	public const int BASE_AIR_GUN_ATTACK_4 = 14;

	public const int BASE_AIR_GUN_RATE_1 = 70;

	public const int BASE_RewardedCount = 0;

	public const int BASE_AIR_GUN_RATE_2 = 120;

	public const int BASE_AIR_GUN_RATE_3 = 200;

	public const int BASE_AIR_GUN_RATE_4 = 300;

	public const int BASE_AIR_GUN_RATE_5 = 450;

	public const int BASE_AIR_GUN_CAPACITY_1 = 40;

	public const int BASE_AIR_GUN_CAPACITY_2 = 55;

	public const int BASE_AIR_GUN_CAPACITY_3 = 75;

	public const int BASE_AIR_GUN_CAPACITY_4 = 100;

	public const int BASE_AIR_GUN_CAPACITY_5 = 130;

	public const float BASE_AIR_GUN_RELOAD_TIME_1 = 5f;

	public const float BASE_AIR_GUN_RELOAD_TIME_2 = 4.5f;

	public const float BASE_AIR_GUN_RELOAD_TIME_3 = 4f;

	public const float BASE_AIR_GUN_RELOAD_TIME_4 = 3.5f;

	public const float BASE_AIR_GUN_RELOAD_TIME_5 = 3f;

	public const float STEP_RELOAD_UPDATE = 0.1f;

	public const int BASE_GRENADE_GUN_ATTACK = 40;

	public const int BASE_GRENADE_GUN_RATE = 10;

	public const int BASE_CASH = 1200;

	public const int BASE_COINS = 24;

	public const int BASE_HEALTH = 100;

	public const int BASE_POWER = 100;

	public const int BASE_InvisiabilityLevel = 1;

	public const int BASE_AirStrikeLevel = 1;

	public const int BASE_AtillaryLevel = 1;

	public const int BASE_MinesLevel = 1;

	public const int BASE_HeadShot = 0;

	public const int BASE_KillShot = 0;

	public const int BASE_DistanceShot = 0;

	public const int BASE_Untouchable = 0;

	private const string K_Num_Played = "K_Num_Played";

	public static int NumberOfTimesGameIsPlayed = 0;

	private const string K_Promo = "PromoWeapon";

	private const string K_Promo_Twice = "PromoWeaponTwice";

	private const string SOUND = "sound";

	private const string MUSIC = "music";

	private const string NOTIFICATION = "NOTIFICATION";

	private const string LEADERBOARDCOUNT = "LEADERBOARDCOUNT";

	/// <summary>
	/// Number of calls for which ShouldShowLeaderboard returns true; see the trace there.
	/// </summary>
	private const int leaderboardShowCount = 5;

	private const string GAME_CLOSE_TIME = "gameclosetime";

	private const string Fuel_VALUE_TAG = "adrenalineValue";

	private const string Promo_Timer_Tag = "promotimertag";

	public const string SNIPER_3D_LEVEL_PLAYED = "SNIPER_3D_LEVEL_PLAYED";

	public const string SNIPER_3D_BOSS_PLAYED = "SNIPER_3D_BOSS_PLAYED";

	/// <summary>
	/// Ascending XP thresholds indexed by level, used by getXP_LEVEL. The search there depends on
	/// the values staying strictly increasing, and the last two entries set the gap used to
	/// extrapolate beyond level 100.
	/// </summary>
	private static int[] MAX_XP_VALS = new int[]
	{
		-1, 4, 8, 14, 20, 26, 34, 45, 55, 65,
		75, 85, 90, 95, 100, 110, 120, 8274, 9786, 11442,
		13242, 15186, 17274, 19650, 22314, 25266, 28506, 32034, 35850, 39954,
		44346, 49026, 53994, 59250, 65082, 71490, 78474, 86034, 94170, 102882,
		112170, 122034, 132474, 143490, 155082, 167250, 179994, 193314, 207210, 221682,
		236730, 252354, 268842, 286194, 304410, 323490, 343434, 364242, 385914, 408450,
		431850, 456114, 481242, 507234, 534090, 561810, 590394, 619842, 650154, 681330,
		713370, 746274, 780042, 814962, 851034, 888258, 926634, 966162, 1006842, 1048674,
		1091658, 1135794, 1181082, 1227522, 1275114, 1323858, 1373754, 1424802, 1477002, 1530354,
		1584858, 1640514, 1697322, 1755282, 1814394, 1874658, 1936074, 1998642, 2062362, 2127234
	};

	public static void setLevelNumber(int pLevelNumber)
	{
		PlayerPrefs.SetInt("Level", pLevelNumber);
	}

	public static int getLevelNumber()
	{
		// Returns 1 until a level number has been stored; the Hunts, RandomLevel and SpecialLevel
		// getters below share this default.
		return PlayerPrefs.GetInt("Level", 1);
	}

	public static void setHuntsNumber(int pHuntsNumber)
	{
		PlayerPrefs.SetInt("Hunts", pHuntsNumber);
	}

	public static int getHuntsNumber()
	{
		return PlayerPrefs.GetInt("Hunts", 1);
	}

	public static void setRandomLevelNumber(int pRandomLevelNumber)
	{
		PlayerPrefs.SetInt("RandomLevel", pRandomLevelNumber);
	}

	public static int getRandomLevelNumber()
	{
		return PlayerPrefs.GetInt("RandomLevel", 1);
	}

	public static void setSpecialLevelNumber(int pSpecialLevelNumber)
	{
		PlayerPrefs.SetInt("SpecialLevel", pSpecialLevelNumber);
	}

	public static int getSpecialLevelNumber()
	{
		return PlayerPrefs.GetInt("SpecialLevel", 1);
	}

	public static void setAirGunRate(string gunRateName, int pLevel)
	{
		// gunRateName is used as the PlayerPrefs key itself, so callers pass the whole key, such
		// as "AirGunRate3".
		PlayerPrefs.SetInt(gunRateName, pLevel);
	}

	public static int getAirGunRate(string gunRateName)
	{
		// An unset key reads as 70, the value of BASE_AIR_GUN_RATE_1, whichever name is passed. An
		// unset "AirGunRate3" therefore reads as 70 here but as 200 through getAirGunRate3.
		return PlayerPrefs.GetInt(gunRateName, 70);
	}

	public void upgradeAirGunRate(string gunRateName, int pRate)
	{
		// Read-modify-write with no upper bound; a negative pRate lowers the stored rate.
		setAirGunRate(gunRateName, getAirGunRate(gunRateName) + pRate);
	}

	public static void setAirGunRate1(int pLevel)
	{
		PlayerPrefs.SetInt("AirGunRate1", pLevel);
	}

	public static int getAirGunRate1()
	{
		return PlayerPrefs.GetInt("AirGunRate1", BASE_AIR_GUN_RATE_1);
	}

	public static void setRewardedCount(int Count)
	{
		PlayerPrefs.SetInt("RewardedVideoCount", Count);
	}

	public static int getRewardedVideoCount()
	{
		return PlayerPrefs.GetInt("RewardedVideoCount", BASE_RewardedCount);
	}

	public static void setFirstTimeSeen()
	{
		PlayerPrefs.SetInt("FirstTimeRVPromo", 1);
	}

	public static bool getFirstTimeSeen()
	{
		// Any positive stored value counts as seen, and setFirstTimeSeen writes 1.
		if (PlayerPrefs.GetInt("FirstTimeRVPromo", 0) > 0)
		{
			return true;
		}
		return false;
	}

	public static void upgradeAirGunRate1(int pRate)
	{
		// Reads through getAirGunRate1, so an unset key starts from BASE_AIR_GUN_RATE_1 (70 +
		// pRate 10 stores 80). It then writes the same "AirGunRate1" key through the generic
		// setter. Rates 2 to 5 follow this pattern with their own bases.
		setAirGunRate("AirGunRate1", getAirGunRate1() + pRate);
	}

	public static void setAirGunRate2(int pLevel)
	{
		PlayerPrefs.SetInt("AirGunRate2", pLevel);
	}

	public static int getAirGunRate2()
	{
		return PlayerPrefs.GetInt("AirGunRate2", BASE_AIR_GUN_RATE_2);
	}

	public static void upgradeAirGunRate2(int pRate)
	{
		setAirGunRate("AirGunRate2", getAirGunRate2() + pRate);
	}

	public static void setAirGunRate3(int pLevel)
	{
		PlayerPrefs.SetInt("AirGunRate3", pLevel);
	}

	public static int getAirGunRate3()
	{
		return PlayerPrefs.GetInt("AirGunRate3", BASE_AIR_GUN_RATE_3);
	}

	public static void upgradeAirGunRate3(int pRate)
	{
		setAirGunRate("AirGunRate3", getAirGunRate3() + pRate);
	}

	public static void setAirGunRate4(int pLevel)
	{
		PlayerPrefs.SetInt("AirGunRate4", pLevel);
	}

	public static int getAirGunRate4()
	{
		return PlayerPrefs.GetInt("AirGunRate4", BASE_AIR_GUN_RATE_4);
	}

	public static void upgradeAirGunRate4(int pRate)
	{
		setAirGunRate("AirGunRate4", getAirGunRate4() + pRate);
	}

	public static void setAirGunRate5(int pLevel)
	{
		PlayerPrefs.SetInt("AirGunRate5", pLevel);
	}

	public static int getAirGunRate5()
	{
		return PlayerPrefs.GetInt("AirGunRate5", BASE_AIR_GUN_RATE_5);
	}

	public static void upgradeAirGunRate5(int pRate)
	{
		setAirGunRate("AirGunRate5", getAirGunRate5() + pRate);
	}

	public static void setAirGunCapacity(int index, int pCapacity)
	{
		// Each gun has its own key, so index 2 gives "AirGunCapacity2". Zoom, stability, damage,
		// their level counters and the upgrading flag use the same prefix-plus-index scheme.
		PlayerPrefs.SetInt("AirGunCapacity" + index.ToString(), pCapacity);
	}

	public static int getAirGunCapacity(int index)
	{
		// Reads the key written by setAirGunCapacity, or the minimum from STATCONSTANTS until it is
		// written. An index outside that array throws.
		return PlayerPrefs.GetInt("AirGunCapacity" + index.ToString(), STATCONSTANTS.GunMinCapacity[index]);
	}

	public static void upgradeAirGunCapacity(int index, int pCapacity)
	{
		// The upgrade applies only if the result stays strictly below the STATCONSTANTS maximum
		// for that gun. A step that would reach or pass it is dropped whole rather than clamped:
		// 90 + 10 against a maximum of 100 stores nothing. Zoom, stability and damage upgrades
		// work the same way.
		if (getAirGunCapacity(index) + pCapacity < STATCONSTANTS.GunMaxCapacity[index])
		{
			setAirGunCapacity(index, getAirGunCapacity(index) + pCapacity);
		}
	}

	public static void setAirGunCapacityLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt("AirGunCapacityLevel" + index.ToString(), pLevel);
	}

	public static int getAirGunCapacityLevel(int index)
	{
		// Level counters start at 0 for every gun index.
		return PlayerPrefs.GetInt("AirGunCapacityLevel" + index.ToString(), 0);
	}

	public static void upgradeAirGunCapacityLevel(int index, int pLevel)
	{
		// Only the level before the addition is compared with 10; from 0 in steps of 1 the counter
		// stops at 10. The zoom, stability and damage level counters use the same gate.
		if (getAirGunCapacityLevel(index) < 10)
		{
			setAirGunCapacityLevel(index, getAirGunCapacityLevel(index) + pLevel);
		}
	}

	public static void setAirGunZoom(int index, float pZoom)
	{
		PlayerPrefs.SetFloat("AirGunZoom" + index.ToString(), pZoom);
	}

	public static float getAirGunZoom(int index)
	{
		// Stored as a float, unlike capacity, with the default taken from STATCONSTANTS.GunMinZoom
		// at the same index.
		return PlayerPrefs.GetFloat("AirGunZoom" + index.ToString(), STATCONSTANTS.GunMinZoom[index]);
	}

	public static float getAirGunRateOfFire(int index)
	{
		// Not persisted: the value comes straight from STATCONSTANTS for the index, so no method
		// here changes it.
		return STATCONSTANTS.GunRateOfFire[index];
	}

	public static void upgradeAirGunZoom(int index, float pZoom)
	{
		if (getAirGunZoom(index) + pZoom < STATCONSTANTS.GunMaxZoom[index])
		{
			setAirGunZoom(index, getAirGunZoom(index) + pZoom);
		}
	}

	public static void setAirGunZoomLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt("AirGunZoomLevel" + index.ToString(), pLevel);
	}

	public static int getAirGunZoomLevel(int index)
	{
		return PlayerPrefs.GetInt("AirGunZoomLevel" + index.ToString(), 0);
	}

	public static void upgradeAirGunZoomLevel(int index, int pLevel)
	{
		if (getAirGunZoomLevel(index) < 10)
		{
			setAirGunZoomLevel(index, getAirGunZoomLevel(index) + pLevel);
		}
	}

	public static void setAirGunStability(int index, float pStability)
	{
		PlayerPrefs.SetFloat("AirGunStability" + index.ToString(), pStability);
	}

	public static float getAirGunStability(int index)
	{
		return PlayerPrefs.GetFloat("AirGunStability" + index.ToString(), STATCONSTANTS.GunMinStability[index]);
	}

	public static void upgradeAirGunStability(int index, float pStability)
	{
		if (getAirGunStability(index) + pStability < STATCONSTANTS.GunMaxStability[index])
		{
			setAirGunStability(index, getAirGunStability(index) + pStability);
		}
	}

	public static void setAirGunStabilityLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt("AirGunStabilityLevel" + index.ToString(), pLevel);
	}

	public static int getAirGunStabilityLevel(int index)
	{
		return PlayerPrefs.GetInt("AirGunStabilityLevel" + index.ToString(), 0);
	}

	public static void upgradeAirGunStabilityLevel(int index, int pLevel)
	{
		if (getAirGunStabilityLevel(index) < 10)
		{
			setAirGunStabilityLevel(index, getAirGunStabilityLevel(index) + pLevel);
		}
	}

	public static void setAirGunDamage(int index, float pDamage)
	{
		PlayerPrefs.SetFloat("AirGunDamage" + index.ToString(), pDamage);
	}

	public static float getAirGunDamage(int index)
	{
		return PlayerPrefs.GetFloat("AirGunDamage" + index.ToString(), STATCONSTANTS.GunMinDamage[index]);
	}

	/// <summary>
	/// pDamage is an int added to the stored float, so steps through this method are whole numbers.
	/// </summary>
	public static void upgradeAirGunDamage(int index, int pDamage)
	{
		if (getAirGunDamage(index) + pDamage < STATCONSTANTS.GunMaxDamage[index])
		{
			Debug.Log("Upgrading++++++++");
			setAirGunDamage(index, getAirGunDamage(index) + pDamage);
		}
	}

	public static void setAirGunDamageLevel(int index, int pLevel)
	{
		PlayerPrefs.SetInt("AirGunDamageLevel" + index.ToString(), pLevel);
	}

	public static int getAirGunDamageLevel(int index)
	{
		return PlayerPrefs.GetInt("AirGunDamageLevel" + index.ToString(), 0);
	}

	public static void upgradeAirGunDamageLevel(int index, int pLevel)
	{
		if (getAirGunDamageLevel(index) < 10)
		{
			setAirGunDamageLevel(index, getAirGunDamageLevel(index) + pLevel);
		}
	}

	public static void setGunUpgrading(int index, int Flag)
	{
		PlayerPrefs.SetInt("GunUpgrading" + index.ToString(), Flag);
	}

	public static bool getGunUpgrading(int index)
	{
		// True only for a stored 1; any other stored value, or none, reads as false.
		return PlayerPrefs.GetInt("GunUpgrading" + index.ToString(), 0) == 1;
	}

	public static void setGrenadeGunRate(int pLevel)
	{
		PlayerPrefs.SetInt("GrenadeGunRate", pLevel);
	}

	public static int getGrenadeGunRate()
	{
		return PlayerPrefs.GetInt("GrenadeGunRate", BASE_GRENADE_GUN_RATE);
	}

	public void upgradeGrenadeGunRate(int pRate)
	{
		setAirGunRate(Constants.currentSelectedGunRate, getGrenadeGunRate() + pRate);
	}

	public static void setAirGunAttack(string GunName, int pAirGunAttack)
	{
		PlayerPrefs.SetInt(GunName, pAirGunAttack);
	}

	public static void upgradeAirGunAttack(string GunName, int pAttack)
	{
		setAirGunAttack(GunName, getAirGunAttack(GunName) + pAttack);
	}

	public static int getAirGunAttack(string GunName)
	{
		// An unset key defaults to 5, the value of BASE_AIR_GUN_ATTACK_1, whatever GunName is.
		return PlayerPrefs.GetInt(GunName, 5);
	}

	public static void setSelectedGun(int gunId)
	{
		PlayerPrefs.SetInt("SelectedGun", gunId);
	}

	public static int getSelectedGun()
	{
		// The checks run in order. On levels 3 and below, when no MainMenu exists in the loaded
		// scene, gun 4 is returned. Next, an active try-gun offer supplies its GunId plus one.
		// Only otherwise is the stored choice used, defaulting to 1. Each check searches the scene
		// with FindObjectOfType, so this getter costs more than a PlayerPrefs read.
		if (Constants.Selected_Level <= 3 && UnityEngine.Object.FindObjectOfType<MainMenu>() == null)
		{
			return 4;
		}
		if (SingeltonBase<SmartDiscountManager>.Instance.TryGunOfferActive == 1 && UnityEngine.Object.FindObjectOfType<MainMenu>() == null)
		{
			return SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId + 1;
		}
		return PlayerPrefs.GetInt("SelectedGun", 1);
	}

	public static void ResetGunSelection()
	{
		// Puts the stored choice back to 1, the same value getSelectedGun falls back to when
		// nothing is stored.
		PlayerPrefs.SetInt("SelectedGun", 1);
	}

	public static void setMinesLevel(int pMinesLevel)
	{
		PlayerPrefs.SetInt("MinesLevel", pMinesLevel);
	}

	public static void upgradeMinesLevel(int pLevel)
	{
		// Read-modify-write with no cap. The artillery, invisibility and air strike upgrades below
		// work the same way, each starting from a base level of 1.
		setMinesLevel(getMinesLevel() + pLevel);
	}

	public static int getMinesLevel()
	{
		return PlayerPrefs.GetInt("MinesLevel", BASE_MinesLevel);
	}

	public static void setAtillaryLevel(int pAtillaryLevel)
	{
		PlayerPrefs.SetInt("AtillaryLevel", pAtillaryLevel);
	}

	public static void upgradeAtillaryLevel(int pLevel)
	{
		setAtillaryLevel(getAtillaryLevel() + pLevel);
	}

	public static int getAtillaryLevel()
	{
		return PlayerPrefs.GetInt("AtillaryLevel", BASE_AtillaryLevel);
	}

	public static void setInvisiabilityLevel(int pInvisiabilityLevel)
	{
		PlayerPrefs.SetInt("InvisiabilityLevel", pInvisiabilityLevel);
	}

	public static void upgradeInvisiabilityLevel(int pLevel)
	{
		setInvisiabilityLevel(getInvisiabilityLevel() + pLevel);
	}

	public static int getInvisiabilityLevel()
	{
		return PlayerPrefs.GetInt("InvisiabilityLevel", BASE_InvisiabilityLevel);
	}

	public static void setAirStrikeLevel(int pAirStrikeLevel)
	{
		PlayerPrefs.SetInt("AirStrikeLevel", pAirStrikeLevel);
	}

	public static void upgradeAirStrikeLevel(int pLevel)
	{
		setAirStrikeLevel(getAirStrikeLevel() + pLevel);
	}

	public static int getAirStrikeLevel()
	{
		return PlayerPrefs.GetInt("AirStrikeLevel", BASE_AirStrikeLevel);
	}

	public static void setPlayerHealth(int pHealth)
	{
		PlayerPrefs.SetInt("PlayerHealth", pHealth);
	}

	public static int getPlayeHealth()
	{
		return PlayerPrefs.GetInt("PlayerHealth", BASE_HEALTH);
	}

	public static void UpdatePlayerHealth(int pHealth)
	{
		// Adds pHealth to the stored value, starting from BASE_HEALTH 100 when unset, with no
		// clamping; a negative argument lowers it. UpdatePlayerPower does the same for power.
		setPlayerHealth(getPlayeHealth() + pHealth);
	}

	public static void setPlayerPower(int pPower)
	{
		PlayerPrefs.SetInt("PlayerPower", pPower);
	}

	public static int getPlayePower()
	{
		return PlayerPrefs.GetInt("PlayerPower", BASE_POWER);
	}

	public static void UpdatePlayerPower(int pPower)
	{
		setPlayerPower(getPlayePower() + pPower);
	}

	public static bool getGameTutorialShowin()
	{
		return true;
	}

	public static void setGameTutorialShown()
	{
		PlayerPrefs.SetInt("GameTutorial", 1);
	}

	public static bool getLevel3TutorialShowin()
	{
		return true;
	}

	public static void setLevel3TutorialShown()
	{
		PlayerPrefs.SetInt("Level3Tutorial", 1);
	}

	public static bool getLevel5TutorialShowin()
	{
		return true;
	}

	public static void setLevel5TutorialShown()
	{
		PlayerPrefs.SetInt("Level5Tutorial", 1);
	}

	public static bool getStoreTutorialShown()
	{
		return true;
	}

	public static void setStoreTutorialShowin()
	{
		PlayerPrefs.SetInt("StoreTutorial", 1);
	}

	public static bool getIsPromoShown()
	{
		return PlayerPrefs.GetInt("PromoWeapon", 0) == 1;
	}

	public static void setIsPromoShown()
	{
		PlayerPrefs.SetInt("PromoWeapon", 1);
	}

	public static void resetIsPromoShown()
	{
		PlayerPrefs.SetInt("PromoWeapon", 0);
	}

	public static bool getIsPromoShownTwice()
	{
		return PlayerPrefs.GetInt("PromoWeaponTwice", 0) == 1;
	}

	public static void setIsPromoShownTwice()
	{
		PlayerPrefs.SetInt("PromoWeaponTwice", 1);
	}

	public static bool HasRatedUs
	{
		get
		{
			// Reads false until the property has been assigned; HasLogIn, HasUserShowUpdate and
			// HasUserPlayedLevels follow the same pattern with their own keys.
			return PlayerPrefs.GetInt(Has_Rated_Us, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(Has_Rated_Us, 1);
		}
	}

	public static bool HasLogIn
	{
		get
		{
			return PlayerPrefs.GetInt(Has_LogIn, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(Has_LogIn, 1);
		}
	}

	public static bool HasUserShowUpdate
	{
		get
		{
			return PlayerPrefs.GetInt(Has_User_Show_Update, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(Has_User_Show_Update, 1);
		}
	}

	public static bool HasUserPlayedLevels
	{
		set
		{
			PlayerPrefs.SetInt(Has_User_Played_Levels, 1);
		}
		get
		{
			return PlayerPrefs.GetInt(Has_User_Played_Levels, 0) == 1;
		}
	}

	public static bool AdsRemoved
	{
		get
		{
			return true;
		}
		set
		{
			PlayerPrefs.SetInt("Ads_Removed", 1);
		}
	}

	public static bool getSoundStatus()
	{
		// Sound, music and notifications default to on, and only a stored 1 reads as on.
		return PlayerPrefs.GetInt("sound", 1) == 1;
	}

	public static void setSoundStatus(bool isOn)
	{
		PlayerPrefs.SetInt("sound", isOn ? 1 : 0);
	}

	public static bool getMusicStatus()
	{
		return PlayerPrefs.GetInt("music", 1) == 1;
	}

	public static void setMusicStatus(bool isOn)
	{
		PlayerPrefs.SetInt("music", isOn ? 1 : 0);
	}

	public static bool getNotificationStatus()
	{
		return PlayerPrefs.GetInt("NOTIFICATION", 1) == 1;
	}

	public static void setNotificationStatus(bool isOn)
	{
		PlayerPrefs.SetInt("NOTIFICATION", isOn ? 1 : 0);
	}

	public static bool ShouldShowLeaderboard()
	{
		// The counter is bumped on every call, before the test, so it keeps growing past the
		// limit. Calls that find stored counts 0 to 4 return true; the sixth call finds 5 and
		// returns false, as does every later call.
		int shownCount = PlayerPrefs.GetInt("LEADERBOARDCOUNT", 0);
		PlayerPrefs.SetInt("LEADERBOARDCOUNT", shownCount + 1);
		if (shownCount < leaderboardShowCount)
		{
			return true;
		}
		return false;
	}

	public static void setKillShot(int pKillShot)
	{
		PlayerPrefs.SetInt("KillShots", pKillShot);
	}

	public static void upgradeKillShots(int pKillshot)
	{
		setKillShot(getKillShots() + pKillshot);
	}

	public static int getKillShots()
	{
		return PlayerPrefs.GetInt("KillShots", BASE_KillShot);
	}

	private static void setXP(int xp)
	{
		PlayerPrefs.SetInt("experience", xp);
	}

	public static int getXP()
	{
		return PlayerPrefs.GetInt("experience", 0);
	}

	private static void setXP_LEVEL(int lvl)
	{
		PlayerPrefs.SetInt("experienceLEVEL", lvl);
	}

	public static int getXP_LEVEL()
	{
		// Placeholders only: the overload overwrites xp and sets the limit before returning.
		int xp = 1;
		int xpLim = 1;
		return getXP_LEVEL(ref xp, ref xpLim);
	}

	public static int getXP_LEVEL(ref int xp, ref int xpLimit)
	{
		// The incoming xp is ignored; the total comes from Constants.getPlayerXp and not from the
		// "experience" key that getXP reads.
		xp = Constants.getPlayerXp();
		// The level is the index of the first threshold strictly greater than xp, and that
		// threshold becomes xpLimit. For example, xp 10 passes -1, 4 and 8 and stops at 14 at
		// index 3, giving level 3 with limit 14; xp 0 gives level 1 with limit 4.
		for (int i = 0; i < MAX_XP_VALS.Length; i++)
		{
			if (xp >= MAX_XP_VALS[i])
			{
				continue;
			}
			xpLimit = MAX_XP_VALS[i];
			return i;
		}
		// Past the table, thresholds are extrapolated. The last table gap, 2127234 - 2062362 =
		// 64872, grows by stepGrowth with each level, the same growth of 1152 that the table's
		// final gaps show.
		int limit = MAX_XP_VALS[MAX_XP_VALS.Length - 1];
		int previousLimit = MAX_XP_VALS[MAX_XP_VALS.Length - 2];
		int step = limit - previousLimit;
		int stepGrowth = 1152;
		int level = 100;
		// For example, xp 2150000 exceeds 2127234, so limit becomes 2127234 + 64872 + 1152 =
		// 2193258 and the level becomes 101. Since xp is not above that limit, 101 is returned. xp
		// equal to the last table entry returns level 100 with that entry as the limit.
		while (xp > limit)
		{
			previousLimit = limit;
			limit = previousLimit + step + stepGrowth;
			step = limit - previousLimit;
			level++;
		}
		xpLimit = limit;
		return level;
	}

	private static void setXP_Prev(int lvl)
	{
		PlayerPrefs.SetInt("experiencePrevAfter99", lvl);
	}

	public static int getXP_Prev()
	{
		// Returns -1 until the key has been written.
		return PlayerPrefs.GetInt("experiencePrevAfter99", -1);
	}

	public static void setPromoTimer(DateTime t)
	{
		// Stored and parsed back in the invariant culture, so a change of device culture between
		// save and load reads the same date.
		PlayerPrefs.SetString("promotimertag", t.ToString(CultureInfo.InvariantCulture));
	}

	public static DateTime getPromoTimer()
	{
		// A missing or empty entry yields DateTime.MinValue, so a caller measuring elapsed time
		// sees a very long gap. A malformed stored string makes DateTime.Parse throw a
		// FormatException; getGameCloseTime behaves the same.
		string storedTime = PlayerPrefs.GetString("promotimertag", string.Empty);
		if (storedTime == string.Empty)
		{
			return DateTime.MinValue;
		}
		return DateTime.Parse(storedTime, CultureInfo.InvariantCulture);
	}

	public static void setGameCloseTime()
	{
		// Local time, written in the invariant general format, which keeps whole seconds and drops
		// the DateTime kind. The value read back therefore has no fraction of a second.
		PlayerPrefs.SetString("gameclosetime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
	}

	public static DateTime getGameCloseTime()
	{
		string storedTime = PlayerPrefs.GetString("gameclosetime", string.Empty);
		if (storedTime == string.Empty)
		{
			return DateTime.MinValue;
		}
		return DateTime.Parse(storedTime, CultureInfo.InvariantCulture);
	}

	public static void setEnergyValue(float value)
	{
		PlayerPrefs.SetFloat("adrenalineValue", value);
	}

	public static float getEnergyValue()
	{
		// Defaults to 1 when nothing is stored.
		return PlayerPrefs.GetFloat("adrenalineValue", 1f);
	}

	public static void setGenericTimerValue(string id, float value)
	{
		// Each id gets its own key under the "adrenalineValueGeneric" prefix, separate from the
		// single energy key; unset ids read as 0.
		PlayerPrefs.SetFloat("adrenalineValueGeneric" + id, value);
	}

	public static float getGenericTimerValue(string id)
	{
		return PlayerPrefs.GetFloat("adrenalineValueGeneric" + id, 0f);
	}

	public static bool GetHasFinishedLevel(int level)
	{
		// The key is the prefix plus the level number, so level 7 reads "SNIPER_3D_LEVEL_PLAYED7",
		// and any non-zero value counts as finished. Boss flags use the same scheme under their
		// own prefix.
		if (PlayerPrefs.GetInt("SNIPER_3D_LEVEL_PLAYED" + level, 0) == 0)
		{
			return false;
		}
		return true;
	}

	public static void SetHasFinishedLevel(int level, bool finished)
	{
		if (finished)
		{
			PlayerPrefs.SetInt("SNIPER_3D_LEVEL_PLAYED" + level, 1);
		}
		else
		{
			PlayerPrefs.SetInt("SNIPER_3D_LEVEL_PLAYED" + level, 0);
		}
	}

	public static bool GetHasFinishedBoss(int level)
	{
		if (PlayerPrefs.GetInt("SNIPER_3D_BOSS_PLAYED" + level, 0) == 0)
		{
			return false;
		}
		return true;
	}

	public static void SetHasFinishedBoss(int level, bool finished)
	{
		if (finished)
		{
			PlayerPrefs.SetInt("SNIPER_3D_BOSS_PLAYED" + level, 1);
		}
		else
		{
			PlayerPrefs.SetInt("SNIPER_3D_BOSS_PLAYED" + level, 0);
		}
	}

	/// <summary>
	/// Groups a level with an XP total and the threshold that ends the level, the three values that
	/// getXP_LEVEL produces.
	/// </summary>
	public struct XP_DETAILS
	{
		public int level;

		public int xp;

		public int xpLimit;
	}
}
