using UnityEngine;

/// <summary>
/// Pulses its object's scale while the component is enabled. Disabling it stops the pulse and puts
/// the scale back at once, so a caller may set its own scale right after.
/// </summary>
public class ScaleAnimation : MonoBehaviour
{
	public float scaleFactor = 1.1f;
	// Pulses per second; one pulse grows and shrinks back once.
	public float speed = 1f;

	private Vector3 baseScale;
	private int tweenId = -1;

	protected void OnEnable()
	{
		baseScale = transform.localScale;
		tweenId = LeanTween.scale(gameObject, baseScale * scaleFactor, 0.5f / speed).setLoopPingPong().id;
	}

	protected void OnDisable()
	{
		LeanTween.cancel(tweenId);
		tweenId = -1;
		transform.localScale = baseScale;
	}
}
