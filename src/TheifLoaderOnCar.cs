/*
 * Each entering "SudoEnemy" is hidden and replaced by the next EnemiesToload entry, which then
 * panics; the final arrival also starts the chase and removes this trigger.
 */
using UnityEngine;

public class TheifLoaderOnCar : MonoBehaviour {

	public GameObject[] EnemiesToload;
	public UnityStandardAssets.Vehicles.Car.CarAIControl TheifCar;
	public TheifCarChaseStart policeCar;
	public float speedOfCar;
	int count = 1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "SudoEnemy") {
			if (count == EnemiesToload.Length) {
				TheifCar.isCarOn = true;
				policeCar.StartCarChase ();
				gameObject.SetActive (false);
			}
			other.gameObject.SetActive (false);
			// count starts at 1, so the nth arrival activates index n-1.
			EnemiesToload [count - 1].SetActive (true);
			EnemiesToload [count - 1].GetComponent<PrisonerBehaviour> ().Panic ();
			count++;
		}
	}
}
