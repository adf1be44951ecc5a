using UnityEngine;

/// <summary>
/// One rewarded-video slot of the episode unlock. It shows the visual of its current state.
/// </summary>
public class RewardedVideoStateController : MonoBehaviour
{
	public enum VideoState
	{
		Pending,
		Ready,
		Watched
	}

	public VideoState videoStat;

	public GameObject NoVideoAvailAble;
	public GameObject PendingObject;
	public GameObject ReadyObject;
	public GameObject WatchedObject;

	/// <summary>
	/// The "no video available" note is hidden for every state but Pending; callers only ever
	/// switch it on.
	/// </summary>
	public void SetVideoState(VideoState state)
	{
		videoStat = state;
		PendingObject.SetActive(state == VideoState.Pending);
		ReadyObject.SetActive(state == VideoState.Ready);
		WatchedObject.SetActive(state == VideoState.Watched);
		if (state != VideoState.Pending)
		{
			NoVideoAvailAble.SetActive(false);
		}
	}
}
