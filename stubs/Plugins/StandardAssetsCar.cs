// Stand-in for the Unity Standard Assets car scripts (as this game modified them), written for this game's scripts: plain values, no driving.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		public float MaxSpeed { get; set; }
	}

	public class CarAIControl : MonoBehaviour
	{
		public bool isCarOn { get; set; }
	}
}
