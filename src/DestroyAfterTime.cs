using UnityEngine;

/// <summary>
/// On the hit and explosion effects MouseLook instantiates (PoolHandler.bulletHit, bulletExplode):
/// each copy removes itself after lifeTime seconds.
/// </summary>
public class DestroyAfterTime : MonoBehaviour
{
	public float lifeTime = 2f;

	void Start()
	{
		Invoke("remove", lifeTime);
	}

	void remove()
	{
		Destroy(gameObject);
	}
}
