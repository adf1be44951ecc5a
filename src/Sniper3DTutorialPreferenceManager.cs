using UnityEngine;

/// <summary>
/// Whether the player has been through each tutorial, stored in PlayerPrefs (1 yes, 0 no).
/// </summary>
public static class Sniper3DTutorialPreferenceManager
{
	/// <summary>
	/// Renaming any of these keys makes existing players read as never having seen that tutorial,
	/// because a missing key reads as 0.
	/// </summary>
	private const string K_GamePlayTutorial = "SNIPER_3D_GAMEPLAY_TUTORIAL";

	private const string K_GamePlayTutorial2 = "SNIPER_3D_GAMEPLAY_TUTORIAL_2";

	private const string K_GamePlayTutorial3 = "SNIPER_3D_GAMEPLAY_TUTORIAL_3";

	private const string K_MenuTutorial = "SNIPER_3D_MENU_TUTORIAL";

	private const string K_EndlessTutorial = "SNIPER_3D_ENDLESS_TUTORIAL";

	public static bool GetHasBeenThroughGamePlayTutorial()
	{
		// A missing key gives the default 0, so a fresh install reads false; any stored value
		// other than 1 also reads false.
		return PlayerPrefs.GetInt(K_GamePlayTutorial, 0) == 1;
	}

	public static void SetHasBeenThroughGamePlayTutorial(bool flag)
	{
		// Writes 1 or 0 only, so the getter's == 1 test sees exactly what was set.
		PlayerPrefs.SetInt(K_GamePlayTutorial, flag ? 1 : 0);
	}

	public static bool GetHasBeenThroughGamePlayTutorial2()
	{
		return PlayerPrefs.GetInt(K_GamePlayTutorial2, 0) == 1;
	}

	public static void SetHasBeenThroughGamePlayTutorial2(bool flag)
	{
		PlayerPrefs.SetInt(K_GamePlayTutorial2, flag ? 1 : 0);
	}

	public static bool GetHasBeenThroughGamePlayTutorial3()
	{
		return PlayerPrefs.GetInt(K_GamePlayTutorial3, 0) == 1;
	}

	public static void SetHasBeenThroughGamePlayTutorial3(bool flag)
	{
		PlayerPrefs.SetInt(K_GamePlayTutorial3, flag ? 1 : 0);
	}

	public static bool GetHasBeenThroughMenuTutorial()
	{
		return PlayerPrefs.GetInt(K_MenuTutorial, 0) == 1;
	}

	public static void SetHasBeenThroughMenuTutorial(bool flag)
	{
		PlayerPrefs.SetInt(K_MenuTutorial, flag ? 1 : 0);
	}

	public static bool GetHasBeenThroughEndlessTutorial()
	{
		return PlayerPrefs.GetInt(K_EndlessTutorial, 0) == 1;
	}

	public static void SetHasBeenThroughEndlessTutorial(bool flag)
	{
		PlayerPrefs.SetInt(K_EndlessTutorial, flag ? 1 : 0);
	}
}
