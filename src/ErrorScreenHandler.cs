using UnityEngine;

/// <summary>
/// Shows a failed server call's message and keeps the action that retrying runs.
/// </summary>
public class ErrorScreenHandler : MonoBehaviour
{
	public TextMesh messageText;

	private System.Action retryAction;

	public void ShowErrorScreen(string message, System.Action onRetry)
	{
		messageText.text = message;
		retryAction = onRetry;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// The screen is hidden and the action cleared before the action runs, because the action can
	/// fail again and show this screen anew.
	/// </summary>
	public void OnRetryPressed()
	{
		System.Action action = retryAction;
		retryAction = null;
		gameObject.SetActive(false);
		if (action != null)
		{
			action();
		}
	}
}
