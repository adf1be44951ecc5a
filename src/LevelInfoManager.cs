using UnityEngine;

/// <summary>
/// Which kind of level is selected and the player's progress through each kind. The selection
/// lives in memory; progress and the one-time flags are stored in PlayerPrefs. Levels are 1-based.
/// </summary>
public class LevelInfoManager : SingeltonBase<LevelInfoManager>
{
	/// <summary>
	/// The names go into analytics event ids.
	/// </summary>
	public enum LevelType
	{
		Missions,
		Boss,
		Endless,
		DLC,
		SpecialOffer
	}

	/// <summary>
	/// The number of missions in episode 1.
	/// </summary>
	public const int MissionCount = 30;

	public LevelType SelectedLevelType { get; set; } = LevelType.Missions;

	public int SelectedSniperLevel { get; set; } = 1;

	public int SelectedBossLevel { get; set; } = 1;

	public int SelectedDLCLevel { get; set; } = 1;

	/// <summary>
	/// Missions played before the boss tab opens.
	/// </summary>
	public int UnlockBossAt
	{
		get
		{
			return 10;
		}
	}

	/// <summary>
	/// Missions played before the Endless tab opens.
	/// </summary>
	public int UnlockEndlessAt
	{
		get
		{
			return 20;
		}
	}

	public int TimesPlayedEndlessLevel
	{
		get
		{
			return PlayerPrefs.GetInt("TimesPlayedEndlessLevel", 1);
		}
		private set
		{
			PlayerPrefs.SetInt("TimesPlayedEndlessLevel", value);
		}
	}

	public int UnlockedSniperLevel
	{
		get
		{
			return PlayerPrefs.GetInt("UnlockedSniperLevel", 1);
		}
		set
		{
			PlayerPrefs.SetInt("UnlockedSniperLevel", value);
		}
	}

	public int UnlockedBossLevel
	{
		get
		{
			return PlayerPrefs.GetInt("UnlockedBossLevel", 1);
		}
		set
		{
			PlayerPrefs.SetInt("UnlockedBossLevel", value);
		}
	}

	public int UnlockedDLCLevel
	{
		get
		{
			return PlayerPrefs.GetInt("UnlockedDLCLevel", 1);
		}
		private set
		{
			PlayerPrefs.SetInt("UnlockedDLCLevel", value);
		}
	}

	public int NumOfBossesUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("NumOfBossesUnlocked", 0);
		}
		set
		{
			PlayerPrefs.SetInt("NumOfBossesUnlocked", value);
		}
	}

	public int UnlockBossFirstTime
	{
		get
		{
			return PlayerPrefs.GetInt("UnlockBossFirstTime", 0);
		}
		set
		{
			PlayerPrefs.SetInt("UnlockBossFirstTime", value);
		}
	}

	public int UnlockEndlessFirstTime
	{
		get
		{
			return PlayerPrefs.GetInt("UnlockEndlessFirstTime", 0);
		}
		set
		{
			PlayerPrefs.SetInt("UnlockEndlessFirstTime", value);
		}
	}

	public int SetPreferenceForOldPlayers
	{
		get
		{
			return PlayerPrefs.GetInt("SetPreferenceForOldPlayers", 0);
		}
		set
		{
			PlayerPrefs.SetInt("SetPreferenceForOldPlayers", value);
		}
	}

	public int BossLevelsCompleted
	{
		get
		{
			return PlayerPrefs.GetInt("BossLevelsCompleted", 0);
		}
		set
		{
			PlayerPrefs.SetInt("BossLevelsCompleted", value);
		}
	}

	/// <summary>
	/// 0 after a loss, 1 after a win.
	/// </summary>
	public int PrevBossMissionStatus
	{
		get
		{
			return PlayerPrefs.GetInt("PrevBossMissionStatus", 0);
		}
		set
		{
			PlayerPrefs.SetInt("PrevBossMissionStatus", value);
		}
	}

	public int PrevEndlessMissionStatus
	{
		get
		{
			return PlayerPrefs.GetInt("PrevEndlessMissionStatus", 0);
		}
		set
		{
			PlayerPrefs.SetInt("PrevEndlessMissionStatus", value);
		}
	}

	/// <summary>
	/// After a win, moves the selected mission or DLC level forward, up to the last one, and
	/// unlocks it; an Endless win counts one more play.
	/// </summary>
	public void IncrementSelectedLevel()
	{
		if (SelectedLevelType == LevelType.Missions)
		{
			if (SelectedSniperLevel < MissionCount)
			{
				SelectedSniperLevel++;
			}
			UnlockedSniperLevel = System.Math.Max(UnlockedSniperLevel, SelectedSniperLevel);
		}
		else if (SelectedLevelType == LevelType.Endless)
		{
			TimesPlayedEndlessLevel++;
		}
		else if (SelectedLevelType == LevelType.DLC)
		{
			if (SelectedDLCLevel < Constants.maxDLCLevels)
			{
				SelectedDLCLevel++;
			}
			UnlockedDLCLevel = System.Math.Max(UnlockedDLCLevel, SelectedDLCLevel);
		}
	}
}
