using UnityEngine;
using System.Collections;

/// <summary>
/// The air strike power: after the planes' approach it destroys every enemy in the level that is
/// not a civilian, then raises OnAirstrikeComplete.
/// </summary>
public class AirStrikeScript : MonoBehaviour
{
	public static event System.Action OnAirstrikeComplete;

	private const float STRIKE_DELAY = 2f;
	private const float STRIKE_DAMAGE = 100000f;

	public void launchStrike()
	{
		StartCoroutine(strike());
	}

	IEnumerator strike()
	{
		yield return new WaitForSeconds(STRIKE_DELAY);

		foreach (EnemyScript enemy in FindObjectsOfType<EnemyScript>())
		{
			// No kill shot follows a strike, so the death plays here.
			if (!enemy.isCivilian && enemy.setDamage(STRIKE_DAMAGE, transform.position))
				enemy.playDeathAnimation();
		}

		if (OnAirstrikeComplete != null)
			OnAirstrikeComplete();
	}
}
