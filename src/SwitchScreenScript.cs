using UnityEngine;

/// <summary>
/// The loading scene's script: it loads the scene named by Target. Before a gameplay scene it
/// sets the level data and the level's texts and reward from the selected level.
/// </summary>
public class SwitchScreenScript : MonoBehaviour
{
	public static string Target = "Menu";

	void Start()
	{
		if (string.IsNullOrEmpty(Target))
		{
			Target = "Menu";
		}
		if (Target != "Menu")
		{
			// A boss level comes from the "Boss" list and a DLC level from "DLC" (Selected_Level is
			// then the DLC level number); any other from the selected episode's missions.
			LevelInfoManager info = SingeltonBase<LevelInfoManager>.Instance;
			LevelData data;
			if (info.SelectedLevelType == LevelInfoManager.LevelType.Boss)
			{
				data = LevelDataLoader.Instance.getLevelData("Boss", info.SelectedBossLevel - 1);
			}
			else if (info.SelectedLevelType == LevelInfoManager.LevelType.DLC)
			{
				data = LevelDataLoader.Instance.getLevelData("DLC", Constants.Selected_Level - 1);
			}
			else
			{
				data = LevelDataLoader.Instance.getLevelData(Constants.CURRENT_EPISODE, Constants.Selected_Level - 1);
			}
			LMC.currentLevelData = data;
			if (data != null)
			{
				Constants.MissionTitle = data.MissionTitle;
				Constants.Objective = data.Objective;
				Constants.Target = data.Target;
				Constants.Intel = data.Intel;
				Constants.WinMessage = data.WinMessage;
				Constants.FailMessage = data.FailMessage;
				Constants.Level_Message = data.Level_Message;
				Constants.CashReward = data.CashReward;
			}
		}
		Application.LoadLevelAsync(Target);
	}
}
