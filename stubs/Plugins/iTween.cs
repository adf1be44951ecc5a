// Stand-in for the iTween tweening plug-in, written for this game's scripts.
using UnityEngine;

public static class iTween
{
	/// <summary>
	/// Tweens target's localScale to scale over time seconds.
	/// </summary>
	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		// Runs on the LeanTween stand-in's frames.
		LeanTween.scale(target, scale, time);
	}
}
