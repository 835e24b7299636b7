/*
 * Checks that a purchase changes the game only once it is paid. Tapping buy-all without payment
 * logs unpaid and leaves Skin1 at 0, while purchases passed directly to the Purchaser enable the
 * skins or stop interstitials.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
	[Fact]
	public void AnUnpaidPurchaseUnlocksNothing()
	{
		Play.Boot();
		Game.Tap("b_skins");
		string log = Play.Output(() => Game.Tap("skinScreen/b_buyAll"));
		Assert.Contains("[store] buyallskins: unpaid", log);
		Assert.Equal(0, PlayerPrefs.GetInt("Skin1"));
	}

	/// <summary>
	/// Passes a purchase with this product id to the Purchaser on IAP, then steps once so the
	/// result appears.
	/// </summary>
	static void Bought(string product)
	{
		Play.Get<Purchaser>("IAP").ProcessPurchase(new PurchaseEventArgs { purchasedProduct = new Product { id = product } });
		UnityPlayer.Step();
	}

	[Fact]
	public void APaidPurchaseUnlocksEverySkinOrStopsTheInterstitials()
	{
		Play.Boot();
		Bought("buyallskins");
		for (int i = 1; i < 4; i++) Assert.True(Play.Get<UnityEngine.UI.Button>("skinScreen/" + i).enabled);
		// Buying all skins leaves Hat1 locked at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Hat1"));
		Bought("gp_no_ads");
		// After gp_no_ads, ShowInterstitial must log no show_Inter_Ad.
		string log = Play.Output(() => GameObject.Find("ADS").SendMessage("ShowInterstitial", "finished_game"));
		Assert.DoesNotContain("show_Inter_Ad", log);
	}
}
