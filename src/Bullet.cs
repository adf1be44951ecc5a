using UnityEngine;

/// <summary>
/// The bullet prefab MouseLook pools, with its explosion prefab.
/// </summary>
public class Bullet : MonoBehaviour
{
	public Transform explosionPrefab;
}
