using UnityEngine;

/// <summary>
/// The mines power. Each direct child is a mine, hidden until deployMines. A deployed mine
/// explodes under the first living enemy that is not a civilian and comes within MINE_RADIUS.
/// </summary>
public class PowerMineScript : MonoBehaviour
{
	private const float MINE_RADIUS = 5f;
	private const float MINE_DAMAGE = 500f;

	public void deployMines()
	{
		foreach (Transform mine in transform)
			mine.gameObject.SetActive(true);
	}

	void Update()
	{
		foreach (Transform mine in transform)
		{
			if (!mine.gameObject.activeSelf)
				continue;

			foreach (EnemyScript enemy in FindObjectsOfType<EnemyScript>())
			{
				if (enemy.isCivilian || enemy.isDead() || Vector3.Distance(enemy.transform.position, mine.position) > MINE_RADIUS)
					continue;

				mine.gameObject.SetActive(false);
				// No kill shot follows a mine, so the death plays here.
				if (enemy.setDamage(MINE_DAMAGE, mine.position))
					enemy.playDeathAnimation();
				break;
			}
		}
	}
}
