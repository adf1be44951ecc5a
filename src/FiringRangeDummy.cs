using UnityEngine;

/// <summary>
/// A firing-range target. Its hit colliders, tagged "DummyHead" and "DummyBase", are direct
/// children. The first hit counts as one kill; every hit raises OnDummyHit.
/// </summary>
public class FiringRangeDummy : MonoBehaviour
{
	public static event System.Action OnDummyHit;

	private bool hit;

	// Head and base hits count the same.
	public void OnHit(string tag)
	{
		if (!hit)
		{
			hit = true;
			LMC.g_enemyUnitsRemaining--;
			Constants.KIll_count_dragons++;
		}

		if (OnDummyHit != null)
			OnDummyHit();
	}
}
