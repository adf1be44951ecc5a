using UnityEngine;

/// <summary>
/// Picks the enemy types a level spawns, from the level's per-type counts (LevelData.enemyCount,
/// indexed by EnemyData.EnemyType). The level data itself is never changed, since a retry reuses it.
/// </summary>
public class SADLevelManager
{
	public const int NO_ENEMY = 404;

	private int totalEnemies;
	private int[] levelCounts;
	// What StandAndDeliver still has to spawn, per type.
	private int[] sadBudget;
	private EnemyData[] enemyData;

	public SADLevelManager(LevelData data)
	{
		levelCounts = (int[])data.enemyCount.Clone();
		sadBudget = (int[])data.enemyCount.Clone();
		totalEnemies = Methods.calculateSum(data.enemyCount);

		// Indexed by EnemyType.
		enemyData = new EnemyData[]
		{
			new EnemyData(EnemyData.EnemyType.SIMPLE_SOLDIER, 100f, 2f, 3f, 3f),
			new EnemyData(EnemyData.EnemyType.COMMANDO, 150f, 4f, 4f, 3f),
			new EnemyData(EnemyData.EnemyType.HUMV, 300f, 3f, 3f, 8f),
			new EnemyData(EnemyData.EnemyType.COPTER, 400f, 5f, 4f, 10f),
			new EnemyData(EnemyData.EnemyType.TANK, 600f, 6f, 5f, 4f)
		};
	}

	/// <summary>
	/// The level's constant total: EnemySpawnManager counts kills against it.
	/// </summary>
	public int getTotalEnemies()
	{
		return totalEnemies;
	}

	/// <summary>
	/// A random type from what is left to spawn, taken off the budget; 404 once it is spent.
	/// </summary>
	public int generateSADEnemyId()
	{
		int id = pickType(sadBudget);
		if (id != NO_ENEMY)
			sadBudget[id]--;
		return id;
	}

	/// <summary>
	/// PointAtoB spawns without end: a random type among those the level has, weighted by count.
	/// </summary>
	public int generatePABEnemyId()
	{
		return pickType(levelCounts);
	}

	public EnemyData getEnemyData(int enemyType)
	{
		return enemyData[enemyType];
	}

	private int pickType(int[] counts)
	{
		int pick = Random.Range(0, Methods.calculateSum(counts));
		for (int i = 0; i < counts.Length; i++)
		{
			if (pick < counts[i])
				return i;
			pick -= counts[i];
		}
		return NO_ENEMY;
	}
}
