using UnityEngine;
using System.Collections;

/// <summary>
/// The gameplay scene's pooled effects: shell casings, muzzle fire and blood splats. It also holds
/// the explosion and hit prefabs that MouseLook instantiates itself.
/// </summary>
public class PoolHandler : MonoBehaviour
{
	public static PoolHandler Instance;

	public GameObject bulletExplode;
	public GameObject bulletHit;
	public Transform shellPrefab;
	// One per variant, 0 to 3.
	public Transform[] fireEffectPrefabs;
	public BloodSplatScript splatPrefab;

	private const float SHELL_TIME = 1f;
	private const float FIRE_EFFECT_TIME = 0.2f;

	void Awake()
	{
		Instance = this;
	}

	public void spawnShell(Vector3 position)
	{
		StartCoroutine(recycle(shellPrefab.Spawn(position).gameObject, SHELL_TIME));
	}

	public void spawnFireEffect(Vector3 position, Vector3 eulerAngles, int variant)
	{
		Transform effect = fireEffectPrefabs[variant].Spawn(position);
		effect.rotation = Quaternion.Euler(eulerAngles);
		StartCoroutine(recycle(effect.gameObject, FIRE_EFFECT_TIME));
	}

	public void showSplat(Vector3 position)
	{
		BloodSplatScript splat = CreateSplat(position);
		splat.gameObject.SetActive(true);
		splat.playSplat();
	}

	/// <summary>
	/// A splat at the position, with no parent, inactive and not yet played.
	/// </summary>
	public BloodSplatScript CreateSplat(Vector3 position)
	{
		BloodSplatScript splat = splatPrefab.Spawn(position);
		splat.gameObject.SetActive(false);
		splat.transform.parent = null;
		splat.transform.position = position;
		return splat;
	}

	IEnumerator recycle(GameObject item, float delay)
	{
		yield return new WaitForSeconds(delay);
		item.SetActive(false);
	}
}
