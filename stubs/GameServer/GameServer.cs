// Stand-in for the game's server, written for this game's client (ServerCallHandler).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Answers the client's JSON requests in process. It keeps no player data: each request is
/// checked on its own and answered with {status, message, sku}, where status is a
/// ServerConstants.ResponceStatusCodes name.
/// </summary>
public static class GameServer
{
	/// <summary>
	/// While false, every request answers a failure, as an unreachable server would.
	/// </summary>
	public static bool Reachable = true;

	private const int MissionEnergyCost = 1;

	private const int BossEnergyCost = 2;

	public static string Handle(string requestJson)
	{
		if (!Reachable)
		{
			return Failed("server unreachable");
		}
		JObject request;
		try
		{
			request = JObject.Parse(requestJson);
		}
		catch (JsonException)
		{
			return Failed("bad request");
		}
		switch ((string)request["call"])
		{
			case "SyncMissionStart":
				return MissionStart(request);
			case "SyncMissionComplete":
				return MissionComplete(request);
			case "BuyRefill":
				return BuyRefill(request);
			case "VerifyInappPurchase":
				return VerifyInappPurchase(request);
			default:
				return Failed("bad request");
		}
	}

	/// <summary>
	/// A mission starts only when the player's energy covers its cost: 2 for a boss level, 1
	/// otherwise.
	/// </summary>
	private static string MissionStart(JObject request)
	{
		float? energy = request.Value<float?>("energy");
		string levelType = request.Value<string>("levelType");
		if (energy == null || levelType == null || request.Value<int?>("level") == null)
		{
			return Failed("bad request");
		}
		int cost = levelType == "Boss" ? BossEnergyCost : MissionEnergyCost;
		if (energy < cost)
		{
			return Answer("NotEnoughEnergy", "Not enough energy", null);
		}
		return Answer("Success", "Mission started", null);
	}

	/// <summary>
	/// Rewards must be present and not negative.
	/// </summary>
	private static string MissionComplete(JObject request)
	{
		foreach (string reward in new[] { "killPoints", "xp", "gold", "cash" })
		{
			int? amount = request.Value<int?>(reward);
			if (amount == null || amount < 0)
			{
				return Failed("bad request");
			}
		}
		return Answer("Success", "Mission saved", null);
	}

	/// <summary>
	/// Item 1 is health and 2 energy.
	/// </summary>
	private static string BuyRefill(JObject request)
	{
		int? itemId = request.Value<int?>("itemId");
		if (itemId != 1 && itemId != 2)
		{
			return Failed("unknown item");
		}
		return Answer("Success", "Refilled", null);
	}

	/// <summary>
	/// The receipt must be JSON naming a productId, which is answered as the sku.
	/// </summary>
	private static string VerifyInappPurchase(JObject request)
	{
		string purchaseData = request.Value<string>("purchaseData");
		if (purchaseData == null)
		{
			return Failed("invalid receipt");
		}
		JObject receipt;
		try
		{
			receipt = JObject.Parse(purchaseData);
		}
		catch (JsonException)
		{
			return Failed("invalid receipt");
		}
		string productId = receipt.Value<string>("productId");
		if (string.IsNullOrEmpty(productId))
		{
			return Failed("invalid receipt");
		}
		return Answer("Success", "Receipt verified", productId);
	}

	private static string Failed(string message)
	{
		return Answer("Failed", message, null);
	}

	private static string Answer(string status, string message, string sku)
	{
		return JsonConvert.SerializeObject(new { status, message, sku });
	}
}
