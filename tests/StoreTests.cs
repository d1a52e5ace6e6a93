/*
 * Exercises the store through clicks on Store: prices filled in from the product list, restores,
 * and purchases that fail or succeed depending on whether the purchase client was told to pay. In
 * these tests a new Game starts with 7777777 gems, so gem changes are measured from that number.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
	[Fact]
	public void ThePricesComeFromTheProductList()
	{
		using (Game g = new Game())
		{
			Assert.Equal("$2.99", Game.Text("BeginnerPrice"));
			Assert.Equal("$4.99", Game.Text("AmateurPrice"));
			Assert.Equal("$9.99", Game.Text("ProPrice"));
			Assert.Equal("$19.99", Game.Text("ElitePrice"));
			Assert.Equal("$1.99", Game.Text("RemoveAdsPrice"));
		}
	}

	[Fact]
	public void AnUnpaidPurchaseFailsAndTheScreenStaysBlockedUntilUnblocked()
	{
		using (Game g = new Game())
		{
			g.Do("click Store buyItem ProBundleBA");
			// A failed purchase leaves the Blocker image enabled until unblockme is clicked.
			Assert.True(Game.Find("Blocker").GetComponent<Image>().enabled);
			Assert.Contains("Dialog: Product Purchase Failed - 1 Not paid", g.Lines);
			Assert.Equal(7777777, PlayerPrefs.GetInt("gems"));
			g.Do("click Store unblockme");
			Assert.False(Game.Find("Blocker").GetComponent<Image>().enabled);
		}
	}

	[Fact]
	public void APaidPurchaseAddsItsGemsOrRemovesTheAds()
	{
		using (Game g = new Game())
		{
			// The payment covers one purchase. The first removeadsBA click below fails and leaves
			// Ads at 0 until a second payment is queued.
			AndroidInAppPurchaseManager.Client.PayNextPurchase();
			g.Do("click Store buyItem ProBundleBA");
			// ProBundleBA adds 130 gems, and the Gems label shows the new total.
			Assert.Equal(7777777 + 130, PlayerPrefs.GetInt("gems"));
			Assert.Equal((7777777 + 130).ToString(), Game.Text("Gems"));
			PlayerPrefs.SetInt("Ads", 0);
			g.Do("click Store buyItem removeadsBA");
			Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
			AndroidInAppPurchaseManager.Client.PayNextPurchase();
			g.Do("click Store buyItem removeadsBA");
			Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
		}
	}

	[Fact]
	public void ARestoreEndsWithItsMessageAndRestoresNothing()
	{
		using (Game g = new Game())
		{
			PlayerPrefs.SetInt("Ads", 0);
			// The restore reports success, yet neither Ads nor the gem count changes.
			g.Do("click Store restorePurchasedstuff");
			Assert.Contains("Dialog: Success - Restore Complete", g.Lines);
			Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
			Assert.Equal(7777777, PlayerPrefs.GetInt("gems"));
		}
	}
}
