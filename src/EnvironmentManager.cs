/*
 * Keeps one of two environment objects active and survives scene loads. After each load, it tells
 * the day-night cycle on the tagged locator object to use absolute rotation.
 */
using UnityEngine;

public class EnvironmentManager : MonoBehaviour 
{
	public GameObject craftEnv;
	public GameObject USM_Env;
	private GameObject currentEnv;

	void Start ()
	{
		currentEnv = USM_Env;
		setCurrentEnv (false);
		// The manager persists across scene loads, so the environment choice carries over between
		// levels.
		DontDestroyOnLoad (gameObject);
	}

	public void setCurrentEnv(bool dlc_level)
	{
		// The previous environment is deactivated before switching, so only one stays active.
		currentEnv.SetActive (false);

		if (dlc_level) {
			currentEnv = craftEnv;
			if (USM_Env != null) {
				USM_Env.SetActive (false);
			}
		} else {
			currentEnv = USM_Env;
			// An object carrying DonotDestroy is taken over as craftEnv and hidden.
			DonotDestroy keptCraftEnv = GameObject.FindObjectOfType<DonotDestroy>();
			if (keptCraftEnv != null) {
				keptCraftEnv.gameObject.SetActive (false);
				craftEnv = keptCraftEnv.gameObject;
			}
		}

		currentEnv.SetActive (true);
	}

	void OnLevelWasLoaded(int level)
	{
		OnEnvironmentActivated ();
	}

	public void OnEnvironmentActivated()
	{
		// Scenes without the tagged locator are skipped.
		GameObject envPositionLocator = GameObject.FindGameObjectWithTag ("EnvironmentPositionLocator");

		if(envPositionLocator == null)
			return;

		Sniper3DDayNightCycle dayNightCycle = envPositionLocator.GetComponent<Sniper3DDayNightCycle>();

		if(dayNightCycle != null)
			dayNightCycle.UseAbsoluteRotation();
	}
}
