using UnityEngine;

/// <summary>
/// Moves its object between preset local positions with LeanTween. By the menus' convention index
/// 0 shows a panel and 1 hides it. It works while the object is inactive, because it uses no
/// coroutine or Invoke.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	public Vector3[] positions;
	public float time = 0.5f;
	public LeanTweenType ease = LeanTweenType.easeOutSine;

	// The id of this component's running tween, or -1 when none runs.
	private int tweenId = -1;

	/// <summary>
	/// Moves to positions[index] after delay seconds, then calls onComplete. With oneframe the
	/// object jumps there after the delay instead of sliding. A new call cancels this component's
	/// previous tween, whose onComplete then never runs, so the last call wins.
	/// </summary>
	public void MoveToPostion(int index, bool oneframe = false, float delay = 0f, System.Action onComplete = null)
	{
		if (tweenId != -1)
		{
			LeanTween.cancel(tweenId);
			tweenId = -1;
		}

		Vector3 target = positions[index];
		if (oneframe)
		{
			tweenId = LeanTween.delayedCall(delay, () =>
			{
				transform.localPosition = target;
				Arrived(onComplete);
			}).id;
		}
		else
		{
			tweenId = LeanTween.moveLocal(gameObject, target, time).setDelay(delay).setEase(ease).setOnComplete(() =>
			{
				Arrived(onComplete);
			}).id;
		}
	}

	private void Arrived(System.Action onComplete)
	{
		// Cleared before the callback, so a new move started from onComplete on this object is
		// not cancelled as if it were the tween that just finished.
		tweenId = -1;
		if (onComplete != null)
		{
			onComplete();
		}
	}
}
