using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The cumulative score leaderboard, reached through Social while signed in.
/// </summary>
public class LeaderBoardManager : SingeltonBase<LeaderBoardManager>
{
	private const string LEADERBOARD_SCORE = "LEADERBOARD_ID_SCORE";

	/// <summary>
	/// Loads the board and logs the player's score on it.
	/// </summary>
	public void GetPlayerScore()
	{
		if (!Social.localUser.authenticated)
		{
			return;
		}
		Social.LoadScores(LEADERBOARD_SCORE, scores =>
		{
			foreach (IScore score in scores)
			{
				if (score.userID == Social.localUser.id)
				{
					Debug.Log("Leaderboard score: " + score.value);
				}
			}
		});
	}

	/// <summary>
	/// score is the player's new total.
	/// </summary>
	public void OnAddScoreToLeaderBorad(long score)
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(score, LEADERBOARD_SCORE, success => { });
		}
	}
}
