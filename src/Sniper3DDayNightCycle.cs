using UnityEngine;

/// <summary>
/// Turns the sun about its x axis at degreesPerSecond, relative to its parent until
/// UseAbsoluteRotation switches it to world rotation.
/// </summary>
public class Sniper3DDayNightCycle : MonoBehaviour
{
	public Transform sun;
	public float degreesPerSecond = 1f;

	private bool absoluteRotation;
	private float angle, yaw;

	void Start()
	{
		Vector3 start = absoluteRotation ? sun.eulerAngles : sun.localEulerAngles;
		angle = start.x;
		yaw = start.y;
	}

	void Update()
	{
		angle += degreesPerSecond * Time.deltaTime;
		if (absoluteRotation)
			sun.rotation = Quaternion.Euler(angle, yaw, 0f);
		else
			sun.localRotation = Quaternion.Euler(angle, yaw, 0f);
	}

	public void UseAbsoluteRotation()
	{
		absoluteRotation = true;
	}
}
