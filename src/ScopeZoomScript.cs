using UnityEngine;

/// <summary>
/// The scope's zoom dial. MouseLook turns it (local z, clamped to lowZRot..topZRot, which must not
/// wrap across 0/360) and calls UpdateZoomLevel.
/// </summary>
public class ScopeZoomScript : MonoBehaviour
{
	// Degrees the dial turns per unit of drag.
	public float rotTol = 30f;
	public float lowZRot = 0f;
	public float topZRot = 120f;

	/// <summary>
	/// The dial's press: while it is held, MouseLook's vertical drag turns the dial instead of the view.
	/// </summary>
	void OnDialPressed()
	{
		FindObjectOfType<MouseLook>().isZoomSlider = true;
	}

	void OnDialReleased()
	{
		FindObjectOfType<MouseLook>().isZoomSlider = false;
	}

	/// <summary>
	/// Maps the dial linearly onto MouseLook.zoomLevel: lowZRot gives 0, topZRot gives 1.
	/// </summary>
	public void UpdateZoomLevel()
	{
		float z = transform.localEulerAngles.z;
		FindObjectOfType<MouseLook>().zoomLevel = Mathf.Clamp01((z - lowZRot) / (topZRot - lowZRot));
	}
}
