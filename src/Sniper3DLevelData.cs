using UnityEngine;

/// <summary>
/// What the mission window shows for one level.
/// </summary>
[System.Serializable]
public class Sniper3DLevelData
{
	public string Target;

	public string Intel;

	public int EnergyCost;

	public int CashCost;

	public int RewardXP;

	/// <summary>
	/// XP the player needs for this level to count as reached.
	/// </summary>
	public int MinimumXP;

	public GameObject MissionImage;
}
