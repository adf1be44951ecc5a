/// <summary>
/// The player's stored health, full at PreferenceManager.BASE_HEALTH.
/// </summary>
public static class HealthManager
{
	public static float HealthValue
	{
		get
		{
			return PreferenceManager.getPlayeHealth();
		}
	}

	/// <summary>
	/// A fraction where 1 means full.
	/// </summary>
	public static float HealthPercentage
	{
		get
		{
			return HealthValue / PreferenceManager.BASE_HEALTH;
		}
	}

	public static void FillHealth()
	{
		PreferenceManager.setPlayerHealth(PreferenceManager.BASE_HEALTH);
	}
}
