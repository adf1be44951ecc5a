using UnityEngine;

/// <summary>
/// The gameplay tutorials' prompts (a hand, an arrow or a text each). Each Force call and slowMo
/// shows one prompt and hides the others.
/// </summary>
public class Sniper3DGameplayTutorialManager : MonoBehaviour
{
	public GameObject DragPrompt, ZoomButtonPrompt, FireButtonPrompt, ZoomScopePrompt, SlowMoPrompt;
	// The "eliminate the target" prompt.
	public GameObject Elimination;

	// Set by the HUD once slow motion is pressed in tutorial 3; the slow-motion prompt is then done.
	public bool TutorialIsSlowMoPressed;

	public void ForceDrag()
	{
		show(DragPrompt);
	}

	public void ForceZoomButton()
	{
		show(ZoomButtonPrompt);
	}

	public void ForceFireButton()
	{
		show(FireButtonPrompt);
	}

	public void ForceZoomScope()
	{
		show(ZoomScopePrompt);
	}

	public void ForceElimination()
	{
		show(Elimination);
	}

	public void slowMo()
	{
		if (!TutorialIsSlowMoPressed)
			show(SlowMoPrompt);
	}

	public void DisableAll()
	{
		DragPrompt.SetActive(false);
		ZoomButtonPrompt.SetActive(false);
		FireButtonPrompt.SetActive(false);
		ZoomScopePrompt.SetActive(false);
		SlowMoPrompt.SetActive(false);
		Elimination.SetActive(false);
	}

	void show(GameObject prompt)
	{
		DisableAll();
		prompt.SetActive(true);
	}
}
