/// <summary>
/// EnemySpawnManager makes one in Awake. Its uses are spawnRoutine,
/// which nothing starts, and the squad spawn (id -1), which SADLevelManager never returns.
/// </summary>
public class LevelManager
{
	public int generateEnemySpawnId()
	{
		return SADLevelManager.NO_ENEMY;
	}

	public int[] getEnemySquad()
	{
		return new int[0];
	}

	public int getCurrentLevelTotalEnemies()
	{
		return 0;
	}
}
