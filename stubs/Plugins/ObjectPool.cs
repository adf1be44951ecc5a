// Stand-in for the object-pool extension-method plug-in (CreatePool / Spawn), written for this game's scripts.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools instances per prefab. Spawn reuses an inactive instance or makes a new one; it works
/// whether or not a pool was created first.
/// </summary>
public static class ObjectPool
{
	static readonly Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>>();

	public static void CreatePool<T>(this T prefab) where T : Component
	{
		Pool(prefab);
	}

	/// <summary>
	/// An instance of prefab, unparented, at position with the prefab's rotation, and active.
	/// </summary>
	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		List<Component> pool = Pool(prefab);
		// Instances are lost with their scene.
		pool.RemoveAll(c => c == null);
		T item = null;
		foreach (Component c in pool)
		{
			if (!c.gameObject.activeSelf)
			{
				item = (T)c;
				break;
			}
		}
		if (item == null)
		{
			item = (T)Object.Instantiate(prefab, position, prefab.transform.localRotation);
			pool.Add(item);
		}
		item.transform.parent = null;
		item.transform.position = position;
		item.transform.rotation = prefab.transform.localRotation;
		item.gameObject.SetActive(true);
		return item;
	}

	static List<Component> Pool(Component prefab)
	{
		List<Component> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			// Pools of prefabs that are gone are dropped.
			foreach (Component gone in new List<Component>(pools.Keys))
			{
				if (gone == null)
					pools.Remove(gone);
			}
			pool = new List<Component>();
			pools[prefab] = pool;
		}
		return pool;
	}
}
