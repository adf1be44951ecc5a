using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The in-app store (packs, ad removal, the episode, restore) and the special gun offer on the
	/// mission window.
	/// </summary>
	public class StoreTests
	{
		/// <summary>
		/// Reads GoogleIAB's private static "owned" list. Consumed packs leave it once they are
		/// credited.
		/// </summary>
		static bool Owned(string sku)
		{
			List<GooglePurchase> owned = (List<GooglePurchase>)typeof(GoogleIAB).GetField("owned", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			return owned.Any(p => p.productId == sku);
		}

		[Fact]
		public void CashPackFailsUnpaidAndIsCreditedOnceWhenPaid()
		{
			GameRun.Boot();
			GameRun.Tap("MainMenu", "OnCash");
			MainMenu menu = GameRun.Find<MainMenu>();
			Assert.True(MenuPlayer.Shown(menu.IAPScreen));
			InAppScreenHandler screen = GameRun.Find<InAppScreenHandler>();
			Assert.True(screen.CashPanel.activeSelf);

			// Until CompletePurchases is set, a purchase does not complete and nothing is
			// credited.
			GameRun.Tap("InAppContent", "Offer1Selected");
			Assert.Equal(1200, Constants.getPlayerCash());
			Assert.Equal("1200", screen.cashCurrency.text);

			GoogleIAB.CompletePurchases = true;
			// Only the events added after this count are searched, so earlier tests do not count.
			int events = GameAnalyticsSDK.GameAnalytics.Events.Count;
			GameRun.Tap("InAppContent", "Offer1Selected");
			Assert.Equal(1200 + InAppHandler.Cash1, Constants.getPlayerCash());
			Assert.Equal((1200 + InAppHandler.Cash1).ToString(), screen.cashCurrency.text);
			Assert.Equal((1200 + InAppHandler.Cash1).ToString(), menu.cashCurrency.text);
			// The cash pack is consumed once it is credited, so it is no longer owned.
			Assert.False(Owned(InAppHandler.InAppID_Cash1));
			Assert.Contains("Business:USD:99:Gold:usmgold1:Shop", GameAnalyticsSDK.GameAnalytics.Events.Skip(events));

			// Consumed: restoring credits nothing more.
			GameRun.Tap("MainMenu", "OnRestorePressed");
			Assert.Equal(1200 + InAppHandler.Cash1, Constants.getPlayerCash());

			// The back key closes the in-app screen.
			Host.PressKey(KeyCode.Escape);
			GameRun.Wait(1f);
			Assert.False(MenuPlayer.Shown(menu.IAPScreen));
		}

		[Fact]
		public void UnverifiedPurchaseIsKeptAndCreditedWhenBoughtAgain()
		{
			GameRun.Boot();
			GameRun.Tap("MainMenu", "OnCash");
			GoogleIAB.CompletePurchases = true;
			// With the server unreachable, the purchase cannot be verified, so it stays owned and
			// uncredited.
			GameServer.Reachable = false;
			GameRun.Tap("InAppContent", "Offer2Selected");
			Assert.Equal(1200, Constants.getPlayerCash());
			Assert.True(Owned(InAppHandler.InAppID_Cash2));

			// Buying it again finds it owned; the inventory query verifies and credits it once.
			GameServer.Reachable = true;
			GameRun.Tap("InAppContent", "Offer2Selected");
			Assert.Equal(1200 + InAppHandler.Cash2, Constants.getPlayerCash());
			Assert.False(Owned(InAppHandler.InAppID_Cash2));
			// After the 2 s wait the cash is unchanged, so the pack was credited once only.
			GameRun.Wait(2f);
			Assert.Equal(1200 + InAppHandler.Cash2, Constants.getPlayerCash());
		}

		[Fact]
		public void AdRemovalAndEpisodeStayOwnedAndAreRestored()
		{
			GameRun.Boot();
			// The flag is static, so each run starts it from a known value.
			InAppHandler.areAdsDisabled = false;
			GoogleIAB.CompletePurchases = true;
			GameRun.Tap("MainMenu", "OnRemoveAdsPressed");
			GameRun.Tap("LevelWindowManager", "onDownloadMissionsClicked");
			Assert.True(InAppHandler.areAdsDisabled);
			Assert.True(Constants.SeasonBought);
			Assert.True(Owned(InAppHandler.InAppID_AdRemoval) && Owned(InAppHandler.InAppID_Craft_Episode));
			// Ad removal and the episode add no coins or cash.
			Assert.Equal(24, Constants.getPlayerCoins());
			Assert.Equal(1200, Constants.getPlayerCash());

			// A new install keeps nothing locally; restoring brings both back and credits no pack.
			InAppHandler.areAdsDisabled = false;
			Constants.SeasonBought = false;
			GameRun.Tap("MainMenu", "OnRestorePressed");
			Assert.True(InAppHandler.areAdsDisabled);
			Assert.True(Constants.SeasonBought);
			Assert.Equal(24, Constants.getPlayerCoins());
			Assert.Equal(1200, Constants.getPlayerCash());
		}

		// A player past the tutorial, on the mission window's special-offer tab.
		static LevelWindowManager OpenOffer(int coins)
		{
			GameRun.Boot();
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
			// The coin count is written before the mission window opens.
			PlayerPrefs.SetInt("PlayerCoins", coins);
			GameRun.Tap("MainMenu", "OnPlayButtonPressed");
			GameRun.Tap("LevelWindowManager", "onSpecialOffersClicked");
			LevelWindowManager window = GameRun.Find<LevelWindowManager>();
			Assert.True(MenuPlayer.Shown(window.SpecialOfferPanel));
			return window;
		}

		[Fact]
		public void SpecialOfferBuysAndSelectsGunAtDiscountedPrice()
		{
			LevelWindowManager window = OpenOffer(100);
			SmartDiscountManager.DiscountedGunData offer = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
			Assert.Equal(offer.GunName, window.SniperName.text);
			Assert.Equal(offer.DiscountedPrice.ToString(), window.DiscountedPriceText.text);
			Assert.True(offer.DiscountedPrice < offer.OriginalPrice);
			Assert.True(window.GunsModels[offer.gunModelIndex].activeSelf);
			Assert.False(Constants.getIsGunUnLocked(offer.GunId));

			GameRun.Tap("LevelWindowManager", "onSpecialOfferBuyClicked");
			Assert.Equal(100 - offer.DiscountedPrice, Constants.getPlayerCoins());
			Assert.Equal((100 - offer.DiscountedPrice).ToString(), GameRun.Find<MainMenu>().coinCurrency.text);
			Assert.True(Constants.getIsGunUnLocked(offer.GunId));
			// SelectedGun stores the gun's id plus 1.
			Assert.Equal(offer.GunId + 1, PlayerPrefs.GetInt("SelectedGun", 0));
			Assert.True(MenuPlayer.Shown(window.CongratsPanel));
			Assert.Equal("Gun successfully bought", window.GunBuyRewradDescription.text);
			// The next offer is another gun, running for the full offer time.
			Assert.NotEqual(offer.GunId, SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject.GunId);
			Assert.StartsWith("01:23:59", window.SpecialOfferTimer.text);
		}

		[Fact]
		public void SpecialOfferWithTooFewCoinsBuysGemsInstead()
		{
			LevelWindowManager window = OpenOffer(24);
			SmartDiscountManager.DiscountedGunData offer = SingeltonBase<SmartDiscountManager>.Instance.RunningOfferObject;
			Assert.True(offer.DiscountedPrice > 24);

			GameRun.Tap("LevelWindowManager", "onSpecialOfferBuyClicked");
			Assert.Equal(24, Constants.getPlayerCoins());
			Assert.False(Constants.getIsGunUnLocked(offer.GunId));

			GoogleIAB.CompletePurchases = true;
			GameRun.Tap("LevelWindowManager", "onSpecialOfferBuyClicked");
			Assert.Equal(24 + InAppHandler.Coins1, Constants.getPlayerCoins());
			Assert.Equal((24 + InAppHandler.Coins1).ToString(), GameRun.Find<MainMenu>().coinCurrency.text);
			// The coins pack counts as the last in-app item claimed.
			Assert.Equal(1, SingeltonBase<SmartDiscountManager>.Instance.LastIAPClaimed);
			Assert.False(Constants.getIsGunUnLocked(offer.GunId));
			Assert.False(Owned(InAppHandler.InAppID_Coins1));
		}

		[Fact]
		public void SpecialOfferCountsDownAndRollsOverToNextGunOnExpiry()
		{
			LevelWindowManager window = OpenOffer(24);
			SmartDiscountManager discounts = SingeltonBase<SmartDiscountManager>.Instance;
			discounts.OfferEndTime = DateTime.Now.AddHours(1);
			// One frame lets the timer text refresh from the new end time.
			GameRun.Wait(GameRun.Frame);
			Assert.StartsWith("00:00:59:", window.SpecialOfferTimer.text);

			int gun = discounts.RunningOfferObject.GunId;
			discounts.OfferEndTime = DateTime.Now.AddSeconds(-1);
			// Two frames are waited so that both the expiry and the new offer's timer are visible.
			GameRun.Wait(2 * GameRun.Frame);
			Assert.NotEqual(gun, discounts.RunningOfferObject.GunId);
			Assert.StartsWith("01:23:59:", window.SpecialOfferTimer.text);

			// Owned guns are passed over; with every candidate owned no gun is offered.
			for (int i = 0; i < 28; i++)
				PlayerPrefs.SetInt("GunLocked" + i, 0);
			discounts.CalculateDiscountForCurrentGun();
			// With every candidate owned, GunFound reads 0.
			Assert.Equal(0, discounts.GunFound);
		}
	}
}
