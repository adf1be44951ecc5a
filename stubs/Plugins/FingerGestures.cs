// Stand-in for the FingerGestures touch-input plug-in, written for this game's scripts.
using System;
using UnityEngine;

public static class FingerGestures
{
	// Only used as a field type by the game.
	public enum SwipeDirection
	{
	}
}

public class DragGesture
{
	public Vector2 DeltaMove { get; internal set; }
}

public class FingerDownEvent
{
}

/// <summary>
/// Raises OnGesture for the host's drags.
/// </summary>
public class DragRecognizer : MonoBehaviour
{
	public event Action<DragGesture> OnGesture;

	/// <summary>
	/// Host hook: one frame of a drag, raised on every active, enabled DragRecognizer.
	/// </summary>
	public static void HostDrag(Vector2 deltaMove)
	{
		foreach (DragRecognizer recognizer in FindObjectsOfType<DragRecognizer>())
		{
			if (recognizer.enabled && recognizer.OnGesture != null)
				recognizer.OnGesture(new DragGesture { DeltaMove = deltaMove });
		}
	}
}

/// <summary>
/// Raises OnFingerDown for the host's touches.
/// </summary>
public class FingerDownDetector : MonoBehaviour
{
	public event Action<FingerDownEvent> OnFingerDown;

	/// <summary>
	/// Host hook: a finger touches down, raised on every active, enabled FingerDownDetector.
	/// </summary>
	public static void HostFingerDown()
	{
		foreach (FingerDownDetector detector in FindObjectsOfType<FingerDownDetector>())
		{
			if (detector.enabled && detector.OnFingerDown != null)
				detector.OnFingerDown(new FingerDownEvent());
		}
	}
}
