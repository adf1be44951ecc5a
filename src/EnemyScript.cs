using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the five enemy scripts. Enemies placed in a scene are only targets. Spawned enemies are
/// reset on every spawn (they come from a pool): StandAndDeliver ones advance on the player and
/// attack from attackRange, PointAtoB ones run to their exit and escape there.
/// </summary>
public class EnemyScript : MonoBehaviour
{
	public static event System.Action OnEnemyKilled;
	public static event System.Action OnEnemyExit;

	public bool isCivilian;
	public bool isSoldier;
	public bool isVehical;

	// Health of an enemy placed in the scene; spawned enemies take theirs from EnemyData.
	public float health = 100f;
	public float attackRange = 30f;

	// A dead enemy is removed this many seconds after its death.
	private const float DESPAWN_DELAY = 3f;

	private EnemyData data;
	private bool dead;
	private bool deathPlayed;
	private bool isSAD, isPAB, inPosition;
	private Transform exit;
	private PlayerScript player;
	private float attackTimer;

	protected void spawnSAD(EnemyData enemyData)
	{
		resetEnemy(enemyData);
		isSAD = true;
	}

	protected void spawnPAB(EnemyData enemyData, Transform exitPoint)
	{
		resetEnemy(enemyData);
		isPAB = true;
		exit = exitPoint;
	}

	private void resetEnemy(EnemyData enemyData)
	{
		CancelInvoke("despawn");
		data = enemyData;
		health = data.health;
		isSoldier = data.type == EnemyData.EnemyType.SIMPLE_SOLDIER || data.type == EnemyData.EnemyType.COMMANDO;
		isVehical = !isSoldier;
		isCivilian = false;
		dead = deathPlayed = isSAD = isPAB = inPosition = false;
		exit = null;
		attackTimer = data.attackInterval;
		player = FindObjectOfType<PlayerScript>();
		setColliders(true);

		// What SoldierAnimScript.Start sets, for a soldier whose Start ran in an earlier life.
		if (GetComponent<SoldierAnimScript>())
			GetComponent<Animator>().SetInteger("Anim", SoldierAnimScript.A_RUN);
	}

	protected void Update()
	{
		if (dead)
			return;

		if (isPAB)
		{
			moveTo(exit.position);
			if (Vector3.Distance(transform.position, exit.position) < 0.01f)
				escape();
			return;
		}

		if (!isSAD || LMC.gameplayOver)
			return;

		Vector3 target = player.transform.position;
		target.y = transform.position.y;
		if (Vector3.Distance(transform.position, target) > attackRange)
		{
			moveTo(target);
			return;
		}

		if (!inPosition)
		{
			inPosition = true;
			if (GetComponent<SoldierAnimScript>())
				GetComponent<SoldierAnimScript>().setAnimState(SoldierAnimScript.A_FIRE);
		}

		attackTimer -= Time.deltaTime;
		if (attackTimer <= 0f)
		{
			attackTimer = data.attackInterval;
			// Enemies hold fire while the player's shield is on.
			if (!player.isShieldOn() && !player.isPlayerDead())
				player.setDamage(data.damage);
		}
	}

	private void moveTo(Vector3 target)
	{
		transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
		transform.position = Vector3.MoveTowards(transform.position, target, data.speed * Time.deltaTime);
	}

	private void escape()
	{
		isPAB = false;
		LMC.totalEnemyUnitsInScene--;
		if (OnEnemyExit != null)
			OnEnemyExit();
		despawn();
	}

	/// <summary>
	/// Returns true on the hit that kills; a dead enemy takes no more damage. A civilian's death is
	/// no kill. fromPosition, the damage source, is not used.
	/// </summary>
	public virtual bool setDamage(float damage, Vector3 fromPosition)
	{
		if (dead)
			return false;

		health -= damage;
		if (health > 0f)
			return false;

		dead = true;
		setColliders(false);
		if (isPAB)
		{
			isPAB = false;
			LMC.totalEnemyUnitsInScene--;
		}

		if (!isCivilian)
		{
			// EnemySpawnManager checks the remaining count when OnEnemyKilled arrives.
			LMC.g_enemyUnitsRemaining--;
			Constants.KIll_count_dragons++;
			if (OnEnemyKilled != null)
				OnEnemyKilled();
		}

		// MouseLook plays its kill shot on the last soldier: the body stays in place, and MouseLook
		// calls playDeathAnimation when the bullet arrives.
		if (!(isSoldier && !isCivilian && !isVehical && LMC.g_enemyUnitsRemaining < 1))
		{
			playDeathAnimation();
			Invoke("despawn", DESPAWN_DELAY);
		}
		return true;
	}

	/// <summary>
	/// Plays the death once. A soldier falls (SoldierAnimScript turns a sitting death into a
	/// standing one while running).
	/// </summary>
	public virtual void playDeathAnimation()
	{
		if (deathPlayed)
			return;
		deathPlayed = true;

		if (GetComponent<SoldierAnimScript>())
			GetComponent<SoldierAnimScript>().setAnimState(SoldierAnimScript.A_DEATHSITTING);
	}

	public bool isDead()
	{
		return dead;
	}

	private void setColliders(bool on)
	{
		foreach (Transform child in transform)
		{
			if (child.GetComponent<Collider>())
				child.GetComponent<Collider>().enabled = on;
		}
	}

	/// <summary>
	/// Deactivating returns the enemy to the pool. Blood splats MouseLook parented to it go back to
	/// theirs first.
	/// </summary>
	protected void despawn()
	{
		List<Transform> splats = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.GetComponent<BloodSplatScript>())
				splats.Add(child);
		}
		foreach (Transform splat in splats)
		{
			splat.parent = null;
			splat.gameObject.SetActive(false);
		}

		gameObject.SetActive(false);
	}
}
