using UnityEngine;

/// <summary>
/// The Endless tutorial on the mission screen: a hint at the Endless tab, then a hint at the Play
/// button once that tab is open.
/// </summary>
public class MissionsScreenTutorialManager : MonoBehaviour
{
	public GameObject endlessTabHint;
	public GameObject playButtonHint;

	private bool triggered;

	/// <summary>
	/// Shows the Endless-tab hint once per menu visit, and never after the Endless tutorial is
	/// done.
	/// </summary>
	public void EnforceEndlessTutorial()
	{
		if (triggered || Sniper3DTutorialPreferenceManager.GetHasBeenThroughEndlessTutorial())
		{
			return;
		}
		triggered = true;
		endlessTabHint.SetActive(true);
	}

	public void EnforcePlayButton()
	{
		endlessTabHint.SetActive(false);
		playButtonHint.SetActive(true);
	}
}
