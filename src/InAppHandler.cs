/*
 * Wraps Google Play billing for the game's products. It initializes billing once, queries
 * inventory when billing is supported, and starts purchases. On the Google path, each new or owned
 * purchase goes to ServerCallHandler.VerifyInappPurchase, and only a success response reaches the
 * code that grants rewards and raises the static events other screens subscribe to. Ad removal and
 * the season product only set flags, while each gem and gold pack is consumed after verification
 * so it can be bought again. The static isCraft flag, set by the last Purchase_ method called,
 * tells the failure paths whether a season purchase was attempted.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class InAppHandler : MonoBehaviour {

    /// <summary>
    /// Each of these events starts with an empty delegate, so it can be raised with no subscribers
    /// and no null check.
    /// </summary>
    public static event System.Action<bool> AdStatusRecieved = delegate { };
    public static event System.Action SeasonInappStatusRecieved = delegate { };
    public static event System.Action SeasonInappStatusFailed = delegate {};
    public static event System.Action<int> CashPurchased = delegate { };
    public static event System.Action InAppCanceled = delegate {};
    public static event System.Action InAppCompleted = delegate{};
    public static event System.Action ContinuePurchased;
    public static event System.Action AirstrikePurchased;

    //=========================== InApp Common
	public const	string	InAppID_AdRemoval	= "usm.ads";
	public const	string	InAppID_Craft_Episode = "usm.dlc";

    /// <summary>
    /// Product IDs for the eight gem packs; updateDataOnInAppSuccess adds the matching CoinsN
    /// amount with ServerPreference.AddGold.
    /// </summary>
    public const string InAppID_Coins1 = "usmgems1";
    public const string InAppID_Coins2 = "usmgems2";
    public const string InAppID_Coins3 = "usmgems3";
    public const string InAppID_Coins4 = "usmgems4";
	public const string InAppID_Coins5 = "usmgems5";
	public const string InAppID_Coins6 = "usmgems6";
	public const string InAppID_Coins7 = "usmgems7";
	public const string InAppID_Coins8 = "usmgems8";

    /// <summary>
    /// Product IDs for the eight gold packs; updateDataOnInAppSuccess adds the matching CashN
    /// amount with ServerPreference.AddCash.
    /// </summary>
    public const string InAppID_Cash1 = "usmgold1";
    public const string InAppID_Cash2 = "usmgold2";
    public const string InAppID_Cash3 = "usmgold3";
    public const string InAppID_Cash4 = "usmgold4";
	public const string InAppID_Cash5 = "usmgold5";
	public const string InAppID_Cash6 = "usmgold6";
	public const string InAppID_Cash7 = "usmgold7";
	public const string InAppID_Cash8 = "usmgold8";

	/// <summary>
	/// Amounts granted per pack: CoinsN goes with InAppID_CoinsN and CashN with InAppID_CashN.
	/// </summary>
	public const int Coins1 = 15;
	public const int Coins2 = 40;
	public const int Coins3 = 80;
	public const int Coins4 = 160;
	public const int Coins5 = 250;
	public const int Coins6 = 450;
	public const int Coins7 = 700;
	public const int Coins8 = 1000;

	public const int Cash1 = 2070;
	public const int Cash2 = 5520;
	public const int Cash3 = 11040;
	public const int Cash4 = 22080;
	public const int Cash5 = 34500;
	public const int Cash6 = 62100;
	public const int Cash7 = 96600;
	public const int Cash8 = 138000;

    /// <summary>
    /// Set when billing is reported supported, just before the first inventory query.
    /// </summary>
    public static	bool	ShouldQueryInventory = false;
    /// <summary>
    /// Becomes true after a verified or restored ad-removal purchase; while it stays false, a
    /// failed inventory query reports that ads stay on.
    /// </summary>
    public static 	bool 	areAdsDisabled = false;
    /// <summary>
    /// Guards initialize so GoogleIAB.init runs at most once per process, even though both this
    /// handler and InAppScreenHandler call it.
    /// </summary>
    private static 	bool 	initialized = false;

    SmartDiscountManager discountManager;
    bool doneInit;
    bool shownOnce;
    /// <summary>
    /// True only while the last product started through a Purchase_ method was the season;
    /// PurchaseCoins leaves it unchanged. The failure handlers read it to log and signal
    /// season-specific failures.
    /// </summary>
    static bool isCraft = false;

    void Start()
    {
        // Cached because updateDataOnInAppSuccess records the gem tier on it after each gem
        // purchase.
        discountManager = SingeltonBase<SmartDiscountManager>.Instance;
        // Keeps the handler alive across scene loads, so the billing subscriptions made in
        // OnEnable stay in place.
        DontDestroyOnLoad(this);
        initialize();
    }

    public static void initialize()
    {
        if (!initialized)
        {
            string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
            GoogleIAB.init(base64EncodedPublicKey);
            initialized = true;
        } else {
		}
	}

	void OnEnable()
	{
		// Subscribing here and removing the same handlers in OnDisable means billing callbacks
		// reach this object only while it is enabled, and re-enabling it adds no duplicate
		// handlers.
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;

		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void AdStatus(bool status)
	{
		print ("Ad Status = " + status);
	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;

		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;

		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;

		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

	void OnDestroy()
	{

	}

	void itemDataRequestFailedEvent()
	{
	}
	
	void purchaseUpdatesRequestFailedEvent()
	{
	}
	
	void onSdkAvailableEvent(bool isTestMode)
	{
	}
	
	void onGetUserIdResponseEvent(string userId)
	{
	}
	//==============================================================
	// ANDROID ***************************************************
	//==============================================================
	
	void billingSupportedEvent()
	{
		ShouldQueryInventory = true;

			// All eighteen product IDs are queried so prices and owned items come back in one
			// pass. The same list appears in purchaseFailedEvent and RestorePurchases, and all
			// three must stay in step when a product is added.
			string[] skus = new string[] { InAppID_Craft_Episode, InAppID_AdRemoval, InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5, InAppID_Coins6, InAppID_Coins7, InAppID_Coins8, InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6,InAppID_Cash7, InAppID_Cash8};
			GoogleIAB.queryInventory( skus );
    }
	
	void billingNotSupportedEvent( string error )
	{

	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
    }

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		// Stores each returned price under its product ID in Constants.InApp_PriceList for the
		// store screens.
		for (int i = 0; i < skus.Count; i++) {
			Constants.InApp_PriceList[skus[i].productId] = skus[i].price;
		}

		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		// Every owned purchase is re-verified with the server. Permanent products go through
		// restoreEntitlementForAndroid, which only sets flags. Any other owned product, such as an
		// unconsumed gem or gold pack, goes through verifyReceiptForAndroid, which grants the
		// currency and consumes the pack.
		for (int i = 0; i < purchases.Count; i++) {
			GooglePurchase purchase = purchases[i];

			//Check for Ad Removal Flag
			if( purchase.productId.Equals(InAppID_AdRemoval) || purchase.productId.Equals(InAppID_Craft_Episode) )
			{
				// entitlements are restored once the server confirms the receipt
				restoreEntitlementForAndroid (purchase.originalJson, purchase.signature);
			} else {
					// notify server about a validation change
					verifyReceiptForAndroid (purchase.originalJson, purchase.signature);
			}
		}
		if (!areAdsDisabled) {
			// If no purchase item has been found. Means ad is still available.
		}
	}

	void queryInventoryFailedEvent( string error )
	{
		// If ownership could not be read and no ad removal is recorded yet, listeners are told
		// that ads stay on.
		if (!areAdsDisabled) {
			AdStatusRecieved (false);
		}
    }

	/// <summary>
	/// Verifies an owned permanent product and, on success, sets the ad-removal or season flag from
	/// the SKU the server returns. Unlike verifyReceiptForAndroid, it raises neither InAppCompleted
	/// nor CashPurchased and consumes nothing.
	/// </summary>
	void restoreEntitlementForAndroid(string purchaseData, string signature)
	{
		ServerCallHandler.VerifyInappPurchase(this, purchaseData, signature, (code, msg, sku) =>
		{
			// A failed status or a null SKU stops here after logging, so nothing is granted.
			if (code != ServerConstants.ResponceStatusCodes.Success || sku == null) {
				ServerCallHandler.PrintMessageInLog("Verification Failed: " + msg);
				return;
			}
			if (sku.Equals(InAppID_AdRemoval)) {
				AdStatusRecieved( true );
				areAdsDisabled = true;
			} else if (sku.Equals(InAppID_Craft_Episode)) {
				Constants.SeasonBought = true;
			}
		});
	}

	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
        // Rewards are granted only in the server callback, not at the moment Google reports the
        // purchase.
        verifyReceiptForAndroid(purchaseData, signature);

    }

    /// <summary>
    /// Sends the receipt and signature to the server. The SKU passed on to updateDataOnInAppSuccess
    /// is the one the callback returns, not one read locally from purchaseData.
    /// </summary>
    public void verifyReceiptForAndroid(string purchaseData, string signature)
    {
        ServerCallHandler.VerifyInappPurchase(this, purchaseData, signature, (code, msg, sku) =>
        {
            switch (code)
            {
                case ServerConstants.ResponceStatusCodes.Success:

					ServerCallHandler.PrintMessageInLog("Verification Success: " + msg);
					updateDataOnInAppSuccess(sku, purchaseData, signature);

					break;
				default:
					// A failed season purchase also gets an analytics event; other products are
					// only logged.
					if (isCraft) {
						SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:EpisodeBuyPressed:InappFailure");
					}
					ServerCallHandler.PrintMessageInLog("Verification Failed: " + msg);

					break;
			}
        });
    }
    //========================== iOS

    void purchaseSuccessfulEvent_iOS(string productID)
    {
        // Grants by product ID with no server verification and without calling ServerPreference.
        // Only ad removal, the season, Coins1 to Coins4 and Cash1 to Cash4 are handled, and any
        // other ID does nothing. A season purchase also raises CashPurchased with the Coins1
        // amount.
        if(productID.Equals(InAppID_AdRemoval))
        {
			AdStatusRecieved( true );
            areAdsDisabled = true;
        }
        else if(productID.Equals(InAppID_Craft_Episode))
        {
            Constants.SeasonBought = true;
            SeasonInappStatusRecieved();
			CashPurchased(Coins1);
        }
        else if (productID.Equals(InAppID_Coins1))
        {
			CashPurchased(Coins1);
        }
        else if (productID.Equals(InAppID_Coins2))
        {
			CashPurchased(Coins2);
        }
        else if (productID.Equals(InAppID_Coins3))
        {
			CashPurchased(Coins3);
        }
        else if (productID.Equals(InAppID_Coins4))
        {
			CashPurchased(Coins4);
        }
        else if (productID.Equals(InAppID_Cash1))
        {
			CashPurchased(Cash1);
        }
        else if (productID.Equals(InAppID_Cash2))
        {
			CashPurchased(Cash2);
        }
        else if (productID.Equals(InAppID_Cash3))
        {
			CashPurchased(Cash3);
        }
        else if (productID.Equals(InAppID_Cash4))
        {
			CashPurchased(Cash4);
        }
    }

    /// <summary>
    /// Applies a server-verified purchase, where purchase is the SKU. InAppCompleted fires first
    /// for every SKU and is then reset to an empty delegate, so its subscribers are one-shot and
    /// must subscribe again before each purchase.
    /// </summary>
    void updateDataOnInAppSuccess(string purchase, string reciept, string signature)
    {
        string levelNo = PreferenceManager.getLevelNumber().ToString();
        InAppCompleted();
        InAppCompleted = delegate { }; //Clean
		if (purchase.Equals (InAppID_AdRemoval)) {
				AdStatusRecieved (true);
				areAdsDisabled = true;

			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Level"+levelNo+":RemoveAds:Success");
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (1, "RemoveAds", InAppID_AdRemoval, reciept, signature);

		} else if (purchase.Equals (InAppID_Craft_Episode)) {
				SeasonInappStatusRecieved ();
				Constants.SeasonBought = true;
		}
		else if(purchase.Equals(InAppID_Coins1))
		{
			// Each gem pack is consumed so Google Play allows it to be bought again. Then its
			// amount is added with AddGold, its tier is stored as LastIAPClaimed, CashPurchased is
			// raised so open screens refresh, and a business event is logged with a fixed per-pack
			// number. For example, InAppID_Coins3 adds 80 and sets LastIAPClaimed to 3.
			GoogleIAB.consumeProduct(InAppID_Coins1);
			ServerPreference.AddGold(Coins1);

			discountManager.LastIAPClaimed = 1;
			CashPurchased(Coins1);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (99, "Gems", InAppID_Coins1,reciept,signature);
        }
        else if (purchase.Equals(InAppID_Coins2))
        {
			GoogleIAB.consumeProduct(InAppID_Coins2);
			ServerPreference.AddGold(Coins2);

			discountManager.LastIAPClaimed = 2;
			CashPurchased (Coins2);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (199, "Gems", InAppID_Coins2,reciept,signature);
        }
        else if (purchase.Equals(InAppID_Coins3))
        {
			GoogleIAB.consumeProduct(InAppID_Coins3);
			ServerPreference.AddGold(Coins3);

			discountManager.LastIAPClaimed = 3;
			CashPurchased (Coins3);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (499, "Gems", InAppID_Coins3,reciept,signature);
        }
        else if (purchase.Equals(InAppID_Coins4))
        {
			GoogleIAB.consumeProduct(InAppID_Coins4);
			ServerPreference.AddGold(Coins4);

			discountManager.LastIAPClaimed = 4;
			CashPurchased (Coins4);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (999, "Gems", InAppID_Coins4,reciept,signature);
        }
		else if(purchase.Equals(InAppID_Coins5))
		{
			GoogleIAB.consumeProduct(InAppID_Coins5);
			ServerPreference.AddGold(Coins5);
			
			discountManager.LastIAPClaimed = 5;
			CashPurchased(Coins5);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (1999, "Gems", InAppID_Coins5,reciept,signature);
		}
		else if (purchase.Equals(InAppID_Coins6))
		{
			GoogleIAB.consumeProduct(InAppID_Coins6);
			ServerPreference.AddGold(Coins6);

			discountManager.LastIAPClaimed = 6;
			CashPurchased (Coins6);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (2999, "Gems", InAppID_Coins6,reciept,signature);
		}
		else if (purchase.Equals(InAppID_Coins7))
		{
			GoogleIAB.consumeProduct(InAppID_Coins7);
			ServerPreference.AddGold(Coins7);

			discountManager.LastIAPClaimed = 7;
			CashPurchased (Coins7);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (4999, "Gems", InAppID_Coins7,reciept,signature);
		}
		else if (purchase.Equals(InAppID_Coins8))
		{
			GoogleIAB.consumeProduct(InAppID_Coins8);
			ServerPreference.AddGold(Coins8);

			discountManager.LastIAPClaimed = 8;
			CashPurchased (Coins8);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (7499, "Gems", InAppID_Coins8,reciept,signature);
		}
		else if (purchase.Equals(InAppID_Cash1))
        {
			// Gold packs follow the same steps with AddCash and leave LastIAPClaimed unchanged.
			GoogleIAB.consumeProduct(InAppID_Cash1);
			ServerPreference.AddCash(Cash1);
			CashPurchased (Cash1);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (99, "Gold", InAppID_Cash1,reciept,signature);
        }
        else if (purchase.Equals(InAppID_Cash2))
        {
			GoogleIAB.consumeProduct(InAppID_Cash2);
			ServerPreference.AddCash(Cash2);
			CashPurchased (Cash2);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (199, "Gold", InAppID_Cash2,reciept,signature);
        }
        else if (purchase.Equals(InAppID_Cash3))
        {
			GoogleIAB.consumeProduct(InAppID_Cash3);
			ServerPreference.AddCash(Cash3);
			CashPurchased (Cash3);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (499, "Gold", InAppID_Cash3,reciept,signature);
        }
        else if (purchase.Equals(InAppID_Cash4))
        {
			GoogleIAB.consumeProduct(InAppID_Cash4);
			ServerPreference.AddCash(Cash4);
			CashPurchased (Cash4);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (999, "Gold", InAppID_Cash4,reciept,signature);
        }
		else if (purchase.Equals(InAppID_Cash5))
		{
			GoogleIAB.consumeProduct(InAppID_Cash5);
			ServerPreference.AddCash(Cash5);
			CashPurchased(Cash5);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (1999, "Gold", InAppID_Cash5, reciept, signature);
		} 
		else if (purchase.Equals(InAppID_Cash6))
		{
			GoogleIAB.consumeProduct(InAppID_Cash6);
			ServerPreference.AddCash(Cash6);
			CashPurchased(Cash6);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (2999, "Gold", InAppID_Cash6, reciept, signature);
		}
		else if (purchase.Equals(InAppID_Cash7))
		{
			GoogleIAB.consumeProduct(InAppID_Cash7);
			ServerPreference.AddCash(Cash7);
			CashPurchased(Cash7);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (4999, "Gold", InAppID_Cash7, reciept, signature);
		} 
		else if (purchase.Equals(InAppID_Cash8))
		{
			GoogleIAB.consumeProduct(InAppID_Cash8);
			ServerPreference.AddCash(Cash8);
			CashPurchased(Cash8);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (7599, "Gold", InAppID_Cash8, reciept, signature);
		}

		// Runs after any branch, including an unmatched SKU, and logs the running offer's gun
		// index when the selected level type is a special offer.
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType==LevelInfoManager.LevelType.SpecialOffer) {
			SingeltonBase<GAManager>.Instance.LogDesignEvent("SpecialOffer:Gun"+SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.gunModelIndex+":BuyButton:IAPSuccessfull");
		}
	}

    void purchaseFailureEvent_iOS(string productID)
    {

    }
	

	void purchaseFailedEvent( string error )
	{
		// isCraft still holds what the last Purchase_ call set, so this runs only when that call
		// was Purchase_Season.
		if (isCraft) {
			SeasonInappStatusFailed();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:EpisodeBuyPressed:InappCancel");
		}
		// An already-owned error starts an inventory query instead. Its handler re-verifies every
		// owned product and grants and consumes any owned gem or gold pack.
		if (error.Contains ("Item Already Owned")) {
			GoogleIAB.queryInventory(new string[] { InAppID_Craft_Episode, InAppID_AdRemoval, InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5, InAppID_Coins6, InAppID_Coins7, InAppID_Coins8, InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6, InAppID_Cash7, InAppID_Cash8 });
		}
		else {
			// Any other failure raises InAppCanceled once and resets it, so its subscribers last
			// one purchase. On an already-owned error they stay subscribed.
			InAppCanceled();
			InAppCanceled = delegate { }; //Clean
		}
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
	}

	void consumePurchaseFailedEvent( string error )
	{
    }

	/// <summary>
	/// Each Purchase_ method sets isCraft before starting the purchase; the result arrives later
	/// through the billing events.
	/// </summary>
	public static void Purchase_AdRemoval()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_AdRemoval );
	}

	public static void Purchase_Season()
	{
		isCraft = true;
		GoogleIAB.purchaseProduct( InAppID_Craft_Episode );
	}

	public static void Purchase_Cash1()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Cash1 );
	}

	public static void Purchase_Cash2()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Cash2 );
	}

	public static void Purchase_Cash3()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Cash3 );
	}

	public static void Purchase_Cash4()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Cash4 );
	}

	public static void Purchase_Cash5()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Cash5 );
	}
	
	public static void Purchase_Cash6()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Cash6 );
	}
	
	public static void Purchase_Cash7()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Cash7 );
	}
	
	public static void Purchase_Cash8()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Cash8 );
	}

	/// <summary>
	/// Buys whatever product ID is passed without changing isCraft, so a failure is attributed to
	/// whatever the previous Purchase_ call set.
	/// </summary>
	public static void PurchaseCoins(string CoinsString)
	{
		GoogleIAB.purchaseProduct( CoinsString );
	}
	public static void Purchase_Coins1()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Coins1 );
	}
	
	public static void Purchase_Coins2()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Coins2 );
	}
	
	public static void Purchase_Coins3()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Coins3 );
	}
	
	public static void Purchase_Coins4()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Coins4 );
	}

	public static void Purchase_Coins5()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Coins5 );
	}
	
	public static void Purchase_Coins6()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Coins6 );
	}
	
	public static void Purchase_Coins7()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Coins7 );
	}
	
	public static void Purchase_Coins8()
	{
		isCraft = false;
		GoogleIAB.purchaseProduct( InAppID_Coins8 );
	}

	
	/// <summary>
	/// Restores by querying inventory; owned products are then handled by
	/// queryInventorySucceededEvent, the same as at startup.
	/// </summary>
	public static void RestorePurchases()
	{
		GoogleIAB.queryInventory(new string[] { InAppID_Craft_Episode, InAppID_AdRemoval, InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5, InAppID_Coins6, InAppID_Coins7, InAppID_Coins8, InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6, InAppID_Cash7, InAppID_Cash8 });
	}

}
