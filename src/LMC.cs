/// <summary>
/// The state of the level being played.
/// </summary>
public static class LMC
{
	public static LevelData currentLevelData;

	public static int g_enemyUnitsRemaining;

	public static int g_enemiesEscaped;

	public static bool gameplayOver;

	/// <summary>
	/// Live units spawned on a PointAtoB level.
	/// </summary>
	public static int totalEnemyUnitsInScene;

	/// <summary>
	/// For developers: EnemySpawnManager then plays its inspector level data.
	/// </summary>
	public static bool isTestMode = false;

	/// <summary>
	/// The kill points a level yields: one per enemy.
	/// </summary>
	public static int calculateKp(LevelData data)
	{
		if (data == null)
		{
			return 0;
		}
		return Methods.calculateSum(data.enemyCount);
	}
}
