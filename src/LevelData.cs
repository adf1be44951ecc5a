/// <summary>
/// One mission: how its enemies spawn, and the texts and cash reward it shows.
/// </summary>
[System.Serializable]
public class LevelData
{
	public enum MissionType
	{
		StandAndDeliver,
		PointAtoB
	}

	public MissionType missionType;

	/// <summary>
	/// Seconds over which the enemies spawn.
	/// </summary>
	public float levelTime;

	/// <summary>
	/// Seconds before the first spawn.
	/// </summary>
	public float startDelay;

	/// <summary>
	/// Indexes into EnemySpawnManager's position data for each mission type.
	/// </summary>
	public int SADLevelPosition;

	public int PABLevelPosition;

	/// <summary>
	/// Escapes that fail a PointAtoB mission.
	/// </summary>
	public int PABEscapeCount;

	/// <summary>
	/// Enemies per type, by spawn id: soldier, commando, HUMV, copter, tank.
	/// </summary>
	public int[] enemyCount;

	public string MissionTitle;

	public string Objective;

	public string Target;

	public string Intel;

	public string WinMessage;

	public string FailMessage;

	public string Level_Message;

	public int CashReward;
}
