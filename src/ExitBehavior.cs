using UnityEngine;

/// <summary>
/// An escape zone: the first object tagged escapeTag to enter it fails the level.
/// </summary>
public class ExitBehavior : MonoBehaviour
{
	public static event System.Action OnGameOver;

	public string escapeTag = "enemy";

	void OnTriggerEnter(Collider other)
	{
		// Ignored once the level has ended; setting gameplayOver also keeps it to one fail.
		if (LMC.gameplayOver || other.tag != escapeTag)
			return;

		LMC.gameplayOver = true;
		if (OnGameOver != null)
			OnGameOver();
	}
}
