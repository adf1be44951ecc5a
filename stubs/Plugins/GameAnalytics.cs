// Stand-in for the GameAnalytics SDK (plug-in), written for this game's scripts: it records and logs each event.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start = 1,
		Complete = 2,
		Fail = 3
	}

	public static class GameAnalytics
	{
		static readonly List<string> events = new List<string>();

		// Every event sent, in order (for tests).
		public static IReadOnlyList<string> Events { get { return events; } }

		public static void Initialize()
		{
			Debug.Log("GameAnalytics: Initialize");
		}

		public static void NewDesignEvent(string eventName)
		{
			Record("Design:" + eventName);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Record("Progression:" + status + ":" + progression01 + ":" + progression02 + ":" + progression03 + ":" + score);
		}

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			Record("Business:" + currency + ":" + amount + ":" + itemType + ":" + itemId + ":" + cartType);
		}

		static void Record(string entry)
		{
			events.Add(entry);
			Debug.Log("GameAnalytics: " + entry);
		}
	}
}
