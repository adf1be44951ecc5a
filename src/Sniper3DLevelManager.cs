using UnityEngine;

/// <summary>
/// Level selection on the menu's mission screen. Levels are 1-based in LevelInfoManager and
/// Constants.Selected_Level.
/// </summary>
public class Sniper3DLevelManager : MonoBehaviour
{
	/// <summary>
	/// Selects mission levelIndex (0-based). It loads nothing: the caller loads the loading scene
	/// itself.
	/// </summary>
	public void LevelSelected(int levelIndex)
	{
		Constants.Selected_Level = levelIndex + 1;
		SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType = LevelInfoManager.LevelType.Missions;
		SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel = levelIndex + 1;
	}

	/// <summary>
	/// Keeps every selected level between 1 and its highest unlocked level.
	/// </summary>
	public void AvoidLockedLevelShow()
	{
		LevelInfoManager info = SingeltonBase<LevelInfoManager>.Instance;
		info.SelectedSniperLevel = System.Math.Max(1, System.Math.Min(info.SelectedSniperLevel, info.UnlockedSniperLevel));
		info.SelectedBossLevel = System.Math.Max(1, System.Math.Min(info.SelectedBossLevel, info.UnlockedBossLevel));
		info.SelectedDLCLevel = System.Math.Max(1, System.Math.Min(info.SelectedDLCLevel, info.UnlockedDLCLevel));
	}

	/// <summary>
	/// Selects the highest unlocked mission and DLC level and refreshes the mission window on the
	/// current tab.
	/// </summary>
	public void ScrollToCurrent()
	{
		LevelInfoManager info = SingeltonBase<LevelInfoManager>.Instance;
		info.SelectedSniperLevel = info.UnlockedSniperLevel;
		info.SelectedDLCLevel = info.UnlockedDLCLevel;

		LevelWindowManager window = FindObjectOfType<LevelWindowManager>();
		// The mission window is optional, as MainMenu's own lookups allow.
		if (window == null)
		{
			return;
		}
		if (info.SelectedLevelType == LevelInfoManager.LevelType.Missions)
		{
			window.UpdateLevelInfo(window.NormalLevelsInfo, info.SelectedSniperLevel, window.MissionTitle, window.MissionTarget, window.MissionDescription);
		}
		else if (info.SelectedLevelType == LevelInfoManager.LevelType.DLC)
		{
			window.UpdateLevelInfo(window.DLC_LevelInfo, info.SelectedDLCLevel, window.DLCTitle, window.DLCTarget, window.DLCDescription);
		}
		window.UpdateArrowButtons();
	}

	/// <summary>
	/// The mission number used in analytics strings, which count from 0 like the scene names.
	/// </summary>
	public int ReturnLevelForGA()
	{
		return Constants.Selected_Level - 1;
	}

	/// <summary>
	/// Moves the game-modes screen away, shows the mission screen and opens its Endless tab. While
	/// Endless is still locked, the tab's own handler shows the unlock requirement instead.
	/// </summary>
	public void OpenSurvivalLevel()
	{
		MainMenu menu = FindObjectOfType<MainMenu>();
		menu.moveGameModesScreenAway();
		menu.LevelsMain.MoveToPostion(0, false, 0.5f);
		LevelWindowManager window = FindObjectOfType<LevelWindowManager>();
		window.USM_MissionsScreen.MoveToPostion(0, false, 0f);
		window.showEndlessUnlockRequirementMsg();
	}
}
