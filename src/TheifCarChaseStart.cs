/*
 * A one-time trigger at the start of a car chase. The first collider tagged "Vehicle" slows its
 * car controller to speedOfStoppage. It then enables each prisoner in EnemiesToBeActivated one
 * second apart, and each panics unless flagged not to. StartCarChase, or the
 * are_thiefs_loaded_on_car flag, restores the original speed; the flag also deactivates this
 * object.
 */
using UnityEngine;
using System.Collections;


public class TheifCarChaseStart : MonoBehaviour {

	public bool are_thiefs_loaded_on_car;
	public PrisonerBehaviour[] EnemiesToBeActivated;
	float original_speed;
	public bool is_first_time=true;
	UnityStandardAssets.Vehicles.Car.CarController _vehicle;
	float speedOfStoppage;
	PrisonerBehaviour currentPrisoner = null;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (are_thiefs_loaded_on_car) {
			_vehicle.MaxSpeed = original_speed;
			gameObject.SetActive (false);
		}

	}

	public void StartCarChase(){
		_vehicle.MaxSpeed = original_speed;
	}

	 /// <summary>
	 /// Unity runs a trigger handler that returns IEnumerator as a coroutine, which makes the waits
	 /// between prisoners possible.
	 /// </summary>
	 public IEnumerator OnTriggerEnter(Collider other){
		if (is_first_time) {
			if (other.gameObject.tag == "Vehicle") {
				is_first_time = false;
				// Both the flag and the disabled collider stop a second entry from restarting the
				// sequence.
				gameObject.GetComponent<Collider> ().enabled = false;
				if (EnemiesToBeActivated != null) {

					_vehicle = other.gameObject.GetComponentInParent<UnityStandardAssets.Vehicles.Car.CarController> ();
					// The speed is saved before the vehicle is slowed, so both restore paths can
					// bring it back.
					original_speed = _vehicle.MaxSpeed;
					_vehicle.MaxSpeed = speedOfStoppage;
					foreach (PrisonerBehaviour enemy in EnemiesToBeActivated) {
						enemy.enabled = true;
						currentPrisoner = enemy;
						// Each prisoner is enabled a second before it is checked for panic.
						yield return new WaitForSeconds(1);
						if(!currentPrisoner.should_not_panic_if_activated) {
							currentPrisoner.Panic ();
						}
					}

				} else {
					Debug.Log ("No enemies to encounter");
				}
			}

		}
	}

}
