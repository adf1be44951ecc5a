using UnityEngine;

/// <summary>
/// Achievements and leaderboards through Social. Reports are made only while signed in.
/// </summary>
public static class PlayServicesManager
{
	private const string LEADERBOARD_XP = "LEADERBOARD_ID_XP";

	private const string LEADERBOARD_KILLS = "LEADERBOARD_ID_KILLS";

	private const string LEADERBOARD_HUNTS = "LEADERBOARD_ID_HUNTS";

	public static void UnlockAchievement(string achievementId)
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress(achievementId, 100.0, success => { });
		}
	}

	/// <summary>
	/// Signs in first when needed, and shows the achievements once signed in.
	/// </summary>
	public static void ShowAchievement()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
			return;
		}
		Social.localUser.Authenticate(success =>
		{
			if (success)
			{
				Social.ShowAchievementsUI();
			}
		});
	}

	public static void SubmitScoreXP(long score)
	{
		SubmitScore(score, LEADERBOARD_XP);
	}

	public static void SubmitScoreKILLS(long score)
	{
		SubmitScore(score, LEADERBOARD_KILLS);
	}

	public static void SubmitScoreHUNTS(long score)
	{
		SubmitScore(score, LEADERBOARD_HUNTS);
	}

	private static void SubmitScore(long score, string board)
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(score, board, success => { });
		}
	}
}
