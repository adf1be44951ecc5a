using UnityEngine;

/// <summary>
/// On the MouseLook camera: fades a black screen overlay out, from opaque to clear, over fadeTime
/// seconds of real time.
/// </summary>
public class CameraFade : MonoBehaviour
{
	public tk2dSprite fadeOverlay;
	public float fadeTime = 1f;

	private float alpha;

	public void Fade()
	{
		alpha = 1f;
		fadeOverlay.gameObject.SetActive(true);
		fadeOverlay.color = new Color(0f, 0f, 0f, alpha);
	}

	void Update()
	{
		if (alpha <= 0f)
			return;

		alpha -= Time.unscaledDeltaTime / fadeTime;
		fadeOverlay.color = new Color(0f, 0f, 0f, Mathf.Max(alpha, 0f));
		if (alpha <= 0f)
			fadeOverlay.gameObject.SetActive(false);
	}
}
