using GameAnalyticsSDK;

/// <summary>
/// Forwards the game's analytics events to GameAnalytics, unchanged.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public override void Awake()
	{
		base.Awake();
		if (Instance != this)
		{
			return;
		}
		GameAnalytics.Initialize();
	}

	public void LogDesignEvent(string eventId)
	{
		GameAnalytics.NewDesignEvent(eventId);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string progression1, string progression2, string progression3, int score)
	{
		GameAnalytics.NewProgressionEvent(status, progression1, progression2, progression3, score);
	}

	/// <summary>
	/// A Google Play purchase; the amount is the price in US cents, e.g. 99.
	/// </summary>
	public void LogBusinessEvent(int amountInCents, string itemType, string itemId, string receipt, string signature)
	{
		GameAnalytics.NewBusinessEventGooglePlay("USD", amountInCents, itemType, itemId, "Shop", receipt, signature);
	}
}
