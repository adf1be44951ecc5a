using UnityEngine;

/// <summary>
/// On a boss enemy, next to its Animator.
/// </summary>
public class BossBehaviour : MonoBehaviour
{
	// Freezes the boss where it stands so the kill-shot bullet meets it.
	public void HaltAnim()
	{
		GetComponent<Animator>().speed = 0f;
	}
}
