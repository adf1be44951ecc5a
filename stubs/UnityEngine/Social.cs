// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }

		void Authenticate(System.Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
	}
}

namespace UnityEngine
{
	// A local player signs in at once; achievements and scores are recorded, logged and given back.
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string id { get { return "local"; } }
			public string userName { get { return "Player"; } }

			public void Authenticate(System.Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social: authenticated as " + userName);
				if (callback != null) callback(true);
			}

			internal void Reset() { authenticated = false; }
		}

		sealed class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
		}

		sealed class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
			internal string board;
		}

		static readonly LocalUser user = new LocalUser();
		static readonly List<Achievement> achievements = new List<Achievement>();
		static readonly List<Score> scores = new List<Score>();

		public static ILocalUser localUser { get { return user; } }

		public static void LoadAchievements(System.Action<IAchievement[]> callback)
		{
			if (callback != null) callback(achievements.ToArray());
		}

		public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
		{
			Achievement a = achievements.Find(x => x.id == achievementID);
			if (a == null) achievements.Add(a = new Achievement { id = achievementID });
			a.percentCompleted = progress;
			Debug.Log("Social: achievement " + achievementID + " at " + progress);
			if (callback != null) callback(true);
		}

		public static void ReportScore(long score, string board, System.Action<bool> callback)
		{
			scores.Add(new Score { userID = user.id, value = score, board = board });
			Debug.Log("Social: score " + score + " on " + board);
			if (callback != null) callback(true);
		}

		public static void ShowAchievementsUI() { Debug.Log("Social: achievements UI"); }

		public static void LoadScores(string leaderboardID, System.Action<IScore[]> callback)
		{
			if (callback != null) callback(scores.FindAll(s => s.board == leaderboardID).ToArray());
		}

		internal static void Reset()
		{
			user.Reset();
			achievements.Clear();
			scores.Clear();
		}
	}
}
