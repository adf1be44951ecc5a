using UnityEngine;

/// <summary>
/// Moves at velocity (units per second) while MovementFlag is true.
/// </summary>
public class MovingObject : MonoBehaviour
{
	public bool MovementFlag;
	public Vector3 velocity = new Vector3(0f, 0f, 1f);

	void Update()
	{
		if (MovementFlag)
			transform.position = transform.position + velocity * Time.deltaTime;
	}
}
