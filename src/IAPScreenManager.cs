using UnityEngine;

/// <summary>
/// Opens and closes the in-app screen it sits on, with that object's position tween (0 shows, 1
/// hides). It keeps MainMenu.isIAPView in step, so the back key closes the screen.
/// </summary>
public class IAPScreenManager : MonoBehaviour
{
	// The screen's content; it picks its panel each time it is enabled.
	public InAppScreenHandler content;

	public void onBACK()
	{
		FindObjectOfType<MainMenu>().isIAPView = false;
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false);
	}

	public void onDirectCash()
	{
		Open(true);
	}

	public void onDirectCoins()
	{
		Open(false);
	}

	// Constants.CashSelected picks the panel InAppScreenHandler shows: cash when true, coins when false.
	private void Open(bool cash)
	{
		Constants.CashSelected = cash;
		content.gameObject.SetActive(false);
		content.gameObject.SetActive(true);
		FindObjectOfType<MainMenu>().isIAPView = true;
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0, false);
	}
}
