using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's client for its server. Each call goes out as a JSON request; the answer is applied
/// locally on Success and then handed to the callback on a later frame, through the caller's
/// StartCoroutine. Nothing is spent here: callers spend energy and coins themselves on Success.
/// </summary>
public static class ServerCallHandler
{
	private class Answer
	{
		public ServerConstants.ResponceStatusCodes status;

		public string message;

		public string sku;
	}

	public static void SyncMissionStart(MonoBehaviour caller, float energy, float health, float p3, int episode, int level, Action<ServerConstants.ResponceStatusCodes, string> cb)
	{
		// The level type tells the server the start cost: a boss level costs more energy.
		Answer answer = Send(new
		{
			call = "SyncMissionStart",
			energy,
			health,
			p3,
			episode,
			level,
			levelType = SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType.ToString()
		});
		caller.StartCoroutine(Deliver(() => cb(answer.status, answer.message)));
	}

	/// <summary>
	/// On Success the mission's cash, gold, XP and kill points are credited before the callback,
	/// and the level-up screen is flagged when the XP level rose.
	/// </summary>
	public static void SyncMissionComplete(MonoBehaviour caller, float energy, float health, float p3, int killPoints, int xp, int gold, int cash, int episode, int level, Action<ServerConstants.ResponceStatusCodes, string> cb)
	{
		Answer answer = Send(new
		{
			call = "SyncMissionComplete",
			energy,
			health,
			p3,
			killPoints,
			xp,
			gold,
			cash,
			episode,
			level
		});
		caller.StartCoroutine(Deliver(() =>
		{
			if (answer.status == ServerConstants.ResponceStatusCodes.Success)
			{
				int xpLevel = PreferenceManager.getXP_LEVEL();
				ServerPreference.AddCash(cash);
				ServerPreference.AddGold(gold);
				ServerPreference.AddXP(xp);
				ServerPreference.AddKillPoints(killPoints);
				if (PreferenceManager.getXP_LEVEL() > xpLevel)
				{
					Constants.ShouldShowLevelUp = true;
				}
			}
			cb(answer.status, answer.message);
		}));
	}

	/// <summary>
	/// itemId 1 is health and 2 energy; the callback gets it back.
	/// </summary>
	public static void BuyRefill(MonoBehaviour caller, int itemId, Action<ServerConstants.ResponceStatusCodes, string, int> cb)
	{
		Answer answer = Send(new
		{
			call = "BuyRefill",
			itemId
		});
		caller.StartCoroutine(Deliver(() => cb(answer.status, answer.message, itemId)));
	}

	/// <summary>
	/// On Success the callback gets the product id the server read from the receipt, otherwise
	/// null.
	/// </summary>
	public static void VerifyInappPurchase(MonoBehaviour caller, string purchaseData, string signature, Action<ServerConstants.ResponceStatusCodes, string, string> cb)
	{
		Answer answer = Send(new
		{
			call = "VerifyInappPurchase",
			purchaseData,
			signature
		});
		string sku = answer.status == ServerConstants.ResponceStatusCodes.Success ? answer.sku : null;
		caller.StartCoroutine(Deliver(() => cb(answer.status, answer.message, sku)));
	}

	public static void PrintMessageInLog(string message)
	{
		Debug.Log(message);
	}

	private static Answer Send(object request)
	{
		return JsonConvert.DeserializeObject<Answer>(GameServer.Handle(JsonConvert.SerializeObject(request)));
	}

	private static IEnumerator Deliver(Action deliver)
	{
		yield return null;
		deliver();
	}
}
