using UnityEngine;

/// <summary>
/// The player data the game's server would hold, kept locally in PlayerPrefs. Gold is the
/// "PlayerCoins" balance and cash the "PlayerCash" balance that Constants reads.
/// </summary>
public static class ServerPreference
{
	private const string K_KillPoints = "KillPoints";

	private const string K_LBScore = "LBScore";

	public static void AddGold(int amount)
	{
		PlayerPrefs.SetInt("PlayerCoins", Constants.getPlayerCoins() + amount);
	}

	public static void AddCash(int amount)
	{
		PlayerPrefs.SetInt("PlayerCash", Constants.getPlayerCash() + amount);
	}

	/// <summary>
	/// Returns the stored XP and refreshes the cached copy with it.
	/// </summary>
	public static int GetXP()
	{
		int xp = PreferenceManager.getXP();
		Constants.CachedServerData_GangBO.experiencePoints = xp;
		return xp;
	}

	public static void AddXP(int amount)
	{
		PlayerPrefs.SetInt("experience", PreferenceManager.getXP() + amount);
		GetXP();
	}

	public static int GetKillPoints()
	{
		return PlayerPrefs.GetInt(K_KillPoints, 0);
	}

	public static void AddKillPoints(int amount)
	{
		int killPoints = GetKillPoints() + amount;
		PlayerPrefs.SetInt(K_KillPoints, killPoints);
		Constants.CachedServerData_GangBO.killPoints = killPoints;
	}

	/// <summary>
	/// The cumulative leaderboard score.
	/// </summary>
	public static int GetLBScore()
	{
		return PlayerPrefs.GetInt(K_LBScore, 0);
	}

	public static void AddLBScore(int amount)
	{
		PlayerPrefs.SetInt(K_LBScore, GetLBScore() + amount);
	}
}
