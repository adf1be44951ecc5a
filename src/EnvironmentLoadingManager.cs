using UnityEngine;

/// <summary>
/// Holds the one EnvironmentManager across scenes. It keeps the first instance and destroys any
/// later one.
/// </summary>
public class EnvironmentLoadingManager : MonoBehaviour
{
	private static EnvironmentLoadingManager instance;

	public EnvironmentManager _Environment;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static EnvironmentLoadingManager GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<EnvironmentLoadingManager>();
		}
		return instance;
	}
}
