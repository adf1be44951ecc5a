// Stand-in for the Prime31 Google billing plug-in, written for this game's scripts: purchases go unpaid unless a test completes them.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Every answer comes as a GoogleIABManager event on a later frame. A purchase fails as unpaid; only
/// with CompletePurchases set does it complete, and the product is then owned (listed by
/// queryInventory) until consumed.
/// </summary>
public static class GoogleIAB
{
	// Test hook: when true, purchases complete instead of failing as unpaid.
	public static bool CompletePurchases;

	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
	static int orders;

	/// <summary>
	/// The key is ignored and billing is always reported as supported; the real plug-in connects to
	/// Google Play and can report billing as unsupported.
	/// </summary>
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init");
		Later(GoogleIABManager.RaiseBillingSupported);
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>(owned);
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo(sku, "$0.99"));
		Later(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos));
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB: purchase " + sku + (CompletePurchases ? "" : " (unpaid)"));
		if (!CompletePurchases)
		{
			Later(() => GoogleIABManager.RaisePurchaseFailed("Purchase of " + sku + " failed: unpaid"));
			return;
		}
		if (Owned(sku) != null)
		{
			Later(() => GoogleIABManager.RaisePurchaseFailed("Purchase of " + sku + " failed: Item Already Owned"));
			return;
		}
		orders++;
		JObject receipt = new JObject();
		receipt["productId"] = sku;
		receipt["orderId"] = "order-" + orders;
		receipt["purchaseToken"] = "token-" + orders;
		GooglePurchase purchase = new GooglePurchase(sku, receipt.ToString(Formatting.None), "signature-" + orders);
		owned.Add(purchase);
		Later(() => GoogleIABManager.RaisePurchaseCompleteAwaitingVerification(purchase.originalJson, purchase.signature));
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = Owned(sku);
		if (purchase == null)
		{
			Later(() => GoogleIABManager.RaiseConsumePurchaseFailed("Consume of " + sku + " failed: not owned"));
			return;
		}
		owned.Remove(purchase);
		Later(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
	}

	static GooglePurchase Owned(string sku)
	{
		return owned.Find(p => p.productId == sku);
	}

	static void Later(Action action)
	{
		LeanTween.delayedCall(0f, action).setUseEstimatedTime(true);
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void RaiseBillingSupported()
	{
		if (billingSupportedEvent != null)
			billingSupportedEvent();
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(purchases, skus);
	}

	internal static void RaisePurchaseCompleteAwaitingVerification(string purchaseData, string signature)
	{
		if (purchaseCompleteAwaitingVerificationEvent != null)
			purchaseCompleteAwaitingVerificationEvent(purchaseData, signature);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(error);
	}

	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null)
			consumePurchaseSucceededEvent(purchase);
	}

	internal static void RaiseConsumePurchaseFailed(string error)
	{
		if (consumePurchaseFailedEvent != null)
			consumePurchaseFailedEvent(error);
	}
}

public class GooglePurchase
{
	internal GooglePurchase(string productId, string originalJson, string signature)
	{
		this.productId = productId;
		this.originalJson = originalJson;
		this.signature = signature;
	}

	public string productId { get; private set; }
	public string originalJson { get; private set; }
	public string signature { get; private set; }
}

public class GoogleSkuInfo
{
	internal GoogleSkuInfo(string productId, string price)
	{
		this.productId = productId;
		this.price = price;
	}

	public string productId { get; private set; }
	public string price { get; private set; }
}

namespace Prime31
{
	public static class Utils
	{
		/// <summary>
		/// Logs obj as JSON.
		/// </summary>
		public static void logObject(object obj)
		{
			Debug.Log(JsonConvert.SerializeObject(obj));
		}
	}
}

// Imported by the game; nothing in it is used.
namespace P31RestKit
{
}
