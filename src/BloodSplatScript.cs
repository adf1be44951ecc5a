using UnityEngine;

/// <summary>
/// A blood splat. Once played it shows for SPLAT_TIME, then leaves the enemy it was parented to
/// and goes back to the pool.
/// </summary>
public class BloodSplatScript : MonoBehaviour
{
	private const float SPLAT_TIME = 1f;

	public void playSplat()
	{
		Invoke("finish", SPLAT_TIME);
	}

	void finish()
	{
		transform.parent = null;
		gameObject.SetActive(false);
	}
}
