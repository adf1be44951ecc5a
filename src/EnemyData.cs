/// <summary>
/// The values one enemy type is spawned with. SADLevelManager holds one per type.
/// </summary>
public class EnemyData
{
	// The values are EnemySpawnManager's spawn ids and the indexes of LevelData.enemyCount.
	public enum EnemyType
	{
		SIMPLE_SOLDIER = 0,
		COMMANDO = 1,
		HUMV = 2,
		COPTER = 3,
		TANK = 4
	}

	public EnemyType type;
	public float health;
	// Damage to the player per attack, and seconds between attacks.
	public float damage;
	public float attackInterval;
	// Units per second.
	public float speed;

	public EnemyData(EnemyType type, float health, float damage, float attackInterval, float speed)
	{
		this.type = type;
		this.health = health;
		this.damage = damage;
		this.attackInterval = attackInterval;
		this.speed = speed;
	}
}
