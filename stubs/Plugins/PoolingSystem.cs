// Stand-in for the Advanced Pooling System plug-in, written for this game's scripts.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out pooled objects by item name, each carrying an AudioSource.
/// </summary>
public class PoolingSystem : MonoBehaviour
{
	static PoolingSystem instance;

	readonly List<GameObject> items = new List<GameObject>();

	// The scene's PoolingSystem, or a new one when there is none.
	public static PoolingSystem Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<PoolingSystem>();
			if (instance == null)
				instance = new GameObject("PoolingSystem").AddComponent<PoolingSystem>();
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
			instance = this;
	}

	/// <summary>
	/// An inactive pooled object named itemName, activated, or a new one.
	/// </summary>
	public GameObject InstantiateAPS(string itemName)
	{
		items.RemoveAll(item => item == null);
		foreach (GameObject item in items)
		{
			if (item.name == itemName && !item.activeSelf)
			{
				item.SetActive(true);
				return item;
			}
		}
		GameObject created = new GameObject(itemName);
		created.AddComponent<AudioSource>();
		items.Add(created);
		return created;
	}
}
