using UnityEngine;

/// <summary>
/// Starts and ends the level: it starts EnemySpawnManager's spawning the first frame Begin has been
/// pressed, and shows the level complete once when EnemySpawnManager reports it, unless the player
/// is dead. It also gives the HUD the level's enemy total.
/// </summary>
public class Sniper3DEnemyHandler : MonoBehaviour
{
	private EnemySpawnManager spawnManager;
	private bool spawningStarted;
	private bool levelCompleted;

	public int totalEnemies
	{
		get { return spawnManager.getLevelManager().getTotalEnemies(); }
	}

	void Awake()
	{
		spawnManager = FindObjectOfType<EnemySpawnManager>();
	}

	void OnEnable()
	{
		EnemySpawnManager.OnLevelCompleted += onLevelCompleted;
	}

	void OnDisable()
	{
		EnemySpawnManager.OnLevelCompleted -= onLevelCompleted;
	}

	void Update()
	{
		if (!spawningStarted && Constants.BeginPressed)
		{
			spawningStarted = true;
			spawnManager.startSpawning();
		}
	}

	// Once per level, and never for a dead player.
	void onLevelCompleted()
	{
		if (levelCompleted || FindObjectOfType<PlayerScript>().isPlayerDead())
			return;

		levelCompleted = true;
		FindObjectOfType<HudScript>().lvlComplete();
	}
}
