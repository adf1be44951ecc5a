using UnityEngine;

/// <summary>
/// A prisoner or thief of the car-chase levels, next to its EnemyScript or on a figure loaded on
/// the thieves' car.
/// </summary>
public class PrisonerBehaviour : MonoBehaviour
{
	public bool should_not_panic_if_activated;
	// A prisoner riding a vehicle: MouseLook raises KillShotStarted when it is the kill-shot target,
	// and the vehicle stops for the shot.
	public bool IsVehicleEnemy;

	// Awake runs while the component is still disabled, so the handler is in place in time.
	void Awake()
	{
		if (IsVehicleEnemy)
			MouseLook.KillShotStarted += onKillShotStarted;
	}

	void OnDestroy()
	{
		if (IsVehicleEnemy)
			MouseLook.KillShotStarted -= onKillShotStarted;
	}

	void onKillShotStarted()
	{
		gameObject.GetComponentInParent<UnityStandardAssets.Vehicles.Car.CarController>().MaxSpeed = 0f;
	}

	/// <summary>
	/// Starts running and the crowd's panic sound. Safe on the frame the object is activated.
	/// </summary>
	public void Panic()
	{
		if (GetComponent<Animator>())
			GetComponent<Animator>().SetInteger("Anim", SoldierAnimScript.A_RUN);
		if (SoundManager.GetInstance() != null)
			SoundManager.GetInstance().Play(SoundManager.Sound.PANIC);
	}
}
