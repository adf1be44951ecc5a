using UnityEngine;

/// <summary>
/// Keeps a downloaded craft environment across scene loads; EnvironmentManager adopts it.
/// </summary>
public class DonotDestroy : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
